/*
 * Renders program parts as images for the report. A Grafcet POU is laid out in an export-mode
 * GrafcetEditor diagram, cropped to its nodes and links, and captured once LayoutCompleted fires
 * or a bounded number of event passes has run. A ladder rung is drawn with ReportLadderRungView at
 * double resolution, with numbered footnotes for operands that carry a symbol or a comment. The
 * _isLayoutCompleted flag is shared by OnLayoutCompleted and the wait loop and is reset after each
 * diagram, so diagrams are built one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls;
using System.Windows.Markup;
using System.Xaml;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
	/// <summary>
	/// Report repository implementation
	/// </summary>
	public class ReportRepository : ReportRepositoryBase
	{
		/// <summary>
		/// This counts DoEvents passes, not units of time: the wait ends after this many passes
		/// even if LayoutCompleted never fires.
		/// </summary>
		private const int TimeOut = 100;
		private bool _isLayoutCompleted;

		/// <summary>
		/// Create a Grafcet diagram for report
		/// </summary>
		public override ReportGrafcetDiagramData GetFbGrafcetDiagram(ProgramOrganizationUnits pouData, Size reportSize)
		{
			ProgramWorkspacePresenter grafcetPresenterManager = (ProgramWorkspacePresenter)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
			PouController controller = PouController.Create(PouType.Grafcet, pouData, null, true);
			ReportGrafcetDiagramData grafcetReportData = new ReportGrafcetDiagramData { Controller = controller as object };

            GrafcetEditor grafcetEditor = new GrafcetEditor { DoExport = true, GrafcetPresenterManager = grafcetPresenterManager, PouController = controller };
            Diagram grafcetFb = grafcetEditor.GetDiagram();
            // The node templates are the editor's implicit DataType templates: the diagram taken out keeps them.
            grafcetFb.Resources.MergedDictionaries.Add(grafcetEditor.Resources);
            // The handler is subscribed before the model is set, so any layout run from then on is
            // seen by the wait loop below.
            grafcetFb.LayoutCompleted += OnLayoutCompleted;
            grafcetFb.Model = grafcetEditor.GrafcetPresenter;

			grafcetFb.Width = reportSize.Width;
			grafcetFb.Height = reportSize.Height;
			grafcetFb.GridVisible = false;
			// The background is opaque white, so the bitmap has a solid backdrop.
			grafcetFb.Background = new SolidColorBrush(new Color
			{
				A = 255,
				R = 255,
				G = 255,
				B = 255
			});

		   // Create a ViewBox (for updateLayout to work)
			Viewbox viewBox = new Viewbox { Child = grafcetFb };
			// A first layout pass at the report size gives the nodes the bounds that the cropping
			// below reads.
			viewBox.Measure(new Size(grafcetFb.Width, grafcetFb.Height));
			viewBox.Arrange(new Rect(0, 0, grafcetFb.Width, grafcetFb.Height));
			viewBox.UpdateLayout(); 

            grafcetReportData.CellSize = new Size(grafcetFb.GridPattern.CellSize.Width,
                grafcetFb.GridPattern.CellSize.Height);

            // Nodes with NaN bounds would turn the union into NaN, so they are left out.
            List<Node> nodesWithBounds =
               grafcetFb.PartManager.Nodes.Where(
                   n =>
                   !double.IsNaN(n.Bounds.Left) && !double.IsNaN(n.Bounds.Top) && !double.IsNaN(n.Bounds.Height) &&
                   !double.IsNaN(n.Bounds.Width)).ToList();
            if (nodesWithBounds.Count > 0)
            {
                Rect diagramArea = nodesWithBounds[0].Bounds;
                foreach (Node c in nodesWithBounds)
                {
                    // Each node adds a cell-sized rectangle at its Position to the area started
                    // from the first node's Bounds. Example: first node bounds of (0,0,40,40) and
                    // a second node at (300,200) with 40×40 cells give (0,0) to (340,240), before
                    // the links are added.
                    Rect p = new Rect(c.Position, grafcetReportData.CellSize);
                    diagramArea.Union(p);
                }

                List<Link> links = grafcetFb.PartManager.Links.ToList();
                foreach (Link l in links)
                {
                    diagramArea.Union(l.Bounds);
                }

                // Inflate grows each side, 50 left and right and 25 top and bottom, so the example
                // becomes origin (-50,-25) with size 440×290.
                diagramArea.Inflate(50, 25);
                // The panel is fixed to this area, and the diagram and Viewbox are then resized
                // and laid out again to match it.
                grafcetFb.Panel.FixedBounds = diagramArea;
                grafcetFb.Width = diagramArea.Width;
                grafcetFb.Height = diagramArea.Height;

                //Updating layouts
                grafcetFb.Measure(diagramArea.Size);
                grafcetFb.Arrange(new Rect(0, 0, diagramArea.Width, diagramArea.Height));

                viewBox.Measure(diagramArea.Size);
                viewBox.Arrange(new Rect(0, 0, diagramArea.Width, diagramArea.Height));
                viewBox.UpdateLayout();
            }
			//We wait for LayoutCompleted
			for (int timeout = 0; !_isLayoutCompleted && timeout < TimeOut; timeout++)
			{
				// Each pass calls AsyncHelper.DoEvents, and the loop stops as soon as
				// OnLayoutCompleted sets the flag.
				AsyncHelper.DoEvents();
			}
			// The handler is detached here too, for the case where the wait ended by count and
			// OnLayoutCompleted never ran.
			grafcetFb.LayoutCompleted -= OnLayoutCompleted;
			//Reset flag for other graphcet diagram data
			_isLayoutCompleted = false;

			//Bitmap image is transfert to grafcetReportData
			grafcetReportData.ImageBuffer = grafcetFb.Panel.MakeBitmap();

			//we unsubscribe event. Easy memory leak
			grafcetEditor.GrafcetPresenter.UnsubscribeEvent();
			return grafcetReportData;
		}

		/// <summary>
		/// Draws a ladder rung with the ladder editor's controls (ReportLadderRungView). An element whose operand has a
		/// symbol or a comment gets a footnote: its number on the element, the address, symbol and comment under the rung.
		/// </summary>
		public override ImageSource GetLadderRung(RungEntity rung)
		{
			RungController controller = new RungController(rung, null);
			List<string> footnotes = new List<string>();
			foreach (var element in controller.LadderElements)
			{
				// Each element's address is looked up among the project's plc objects; an element
				// without a match gets no footnote.
				var plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(element.Address, false);
				if (plcObject != null && (!string.IsNullOrEmpty(plcObject.Symbol) || !string.IsNullOrEmpty(plcObject.Comment)))
				{
					// Numbers run 1, 2, 3 in element order. Setting ReportFootnote makes
					// ReportLadderPropertyAndFooterDataTemplateSelector pick the footer template
					// for this element.
					element.ReportFootnote = (footnotes.Count + 1).ToString(CultureInfo.InvariantCulture);
					// Empty parts are dropped before joining with two spaces, so a footnote
					// without a comment holds only the number, address and symbol.
					footnotes.Add(string.Join("  ", new[] { element.ReportFootnote, plcObject.Address, plcObject.Symbol, plcObject.Comment }.Where(t => !string.IsNullOrEmpty(t))));
				}
			}

			ReportLadderRungView view = new ReportLadderRungView(controller, footnotes);
			// The view is measured with unbounded space so that it takes its natural size, then
			// arranged at that size.
			view.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			view.Arrange(new Rect(view.DesiredSize));
			// After layout, ActualWidth and ActualHeight set the bitmap size: each is doubled for
			// 192 dpi, rounded up and kept at one pixel or more, so 250.3 gives 501 pixels and an
			// empty view gives 1.
			view.UpdateLayout();

			// Twice the screen's resolution, for the printed page.
			RenderTargetBitmap image = new RenderTargetBitmap(Math.Max(1, (int)Math.Ceiling(view.ActualWidth * 2)), Math.Max(1, (int)Math.Ceiling(view.ActualHeight * 2)), 192, 192, PixelFormats.Pbgra32);
			image.Render(view);
			// A frozen bitmap is read-only and can be used from other threads.
			image.Freeze();
			// The controller is released only after the view has been rendered.
			controller.Release();
			return image;
		}

		/// <summary>
		/// Call LayoutCompleted method
		/// </summary>
		private void OnLayoutCompleted(object sender, EventArgs args)
		{
			// The handler is removed only when the sender is a Diagram, but the flag is set in
			// every case.
			Diagram grafcetFb = sender as Diagram;
			if (grafcetFb != null)
			{
				// do it only one time
				grafcetFb.LayoutCompleted -= OnLayoutCompleted;
			}
			_isLayoutCompleted = true;
		}

	}
}
