/*
 * Draws a rectangle element as an outline with a transparent fill, in the view's DrawBrush and the
 * model's thickness.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayRectangleView : DisplayRectangleBaseView
    {
        #region Computed Properties

        RectangleViewModel ViewModel { get { return (RectangleViewModel)_viewModel; } }

        #endregion

        #region Constructors
        public DisplayRectangleView(RectangleViewModel viewModel, DisplayEditorPresenter presenter) : base(viewModel, presenter)
        {
        }
        #endregion

        protected override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null) { throw new ArgumentNullException("drawingContext"); }

            // The outline is inset by half its thickness so the stroke stays inside the model's
            // bounds: Left 0, Width 50, Thickness 4 gives x 2 and width 46, painting from 0 to 50.
            // Width and Height must be at least Thickness, as Rect does not accept a negative
            // size.
            drawingContext.DrawRectangle(
                Brushes.Transparent, 
                new Pen(DrawBrush, ViewModel.Thickness),
                new Rect(ViewModel.Left + ViewModel.Thickness / 2d,
                         ViewModel.Top + ViewModel.Thickness / 2d,
                         ViewModel.Width - ViewModel.Thickness,
                         ViewModel.Height - ViewModel.Thickness )
                );
        }
    }
}
