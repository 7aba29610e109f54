/*
 * Hosts a diagram that draws a grafcet and binds it to a presenter that the presenter manager
 * returns for the current grafcet controller. Whenever the PouController or
 * GrafcetPresenterManager dependency property changes, the presenter, DataContext and links-redraw
 * helper are rebuilt. When the controller stops being a grafcet controller, monitoring stops and
 * the pou id, scroll position and scale are stored in the manager. After the diagram's initial
 * layout, that stored state is used to reselect a node or to restore the view. Mouse input opens
 * step and transition pous, adds steps and records the grid cell under the context menu, and a
 * layout manager keeps the diagram from repositioning any part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// Class that display a grafcet as graph.
    /// </summary>
    public partial class GrafcetEditor : UserControl, IGrafcetEditorView
    {
        /// <summary>
        /// Presenter currently used as DataContext; it is set only when both a presenter manager
        /// and a grafcet controller are bound, and it is reset to null when the controller is of
        /// another kind.
        /// </summary>
        private GrafcetPresenter _grafcetPresenter;

        /// <summary>
        /// Field dedicated to dynamic links redraw.
        /// </summary>
        private AutomaticLinksRedraw _automaticLinksRedraw;

        /// <summary>
        /// Event raise when mouse has moved
        /// </summary>
        public event EventHandler<MousePointEventArgs> MouseMoved;

        /// <summary>
        /// Controller used to open the pou of a grafcet element.
        /// </summary>
        private readonly IProgramWorkspaceController _programWorkspaceController;

        /// <summary>
        /// Read-only access to the presenter built by SetGrafcetPresenter; it is null before
        /// binding and after the controller stops being a grafcet controller.
        /// </summary>
        public GrafcetPresenter GrafcetPresenter
        {
            get
            {
                return _grafcetPresenter; 
            }
        }

        /// <summary>
        /// Diagram event handlers are attached on Loaded and detached on Unloaded, so loading the
        /// control again does not add them twice.
        /// </summary>
        public GrafcetEditor()
        {
            InitializeComponent();
            // Resolved once from the service locator; the status-click handler casts it to
            // ProgramWorkspacePresenter, so the registered instance must be of that concrete type.
            _programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            Loaded += OnGrafcetEditorLoaded;
            Unloaded += OnGrafcetEditorUnloaded;
        }

        #region Pou Controller

        /// <summary>
        /// Dependency property used for PouController
        /// </summary>
        public static readonly DependencyProperty PouControllerProperty =
            DependencyProperty.Register("PouController", typeof (PouController), typeof (GrafcetEditor),
                                        new PropertyMetadata(OnPouControllerChanged));

        /// <summary>
        /// Setting this property re-runs SetGrafcetPresenter, which builds or tears down the
        /// presenter depending on whether the value is a GrafcetController.
        /// </summary>
        public PouController PouController
        {
            get { return (PouController)GetValue(PouControllerProperty); }
            set { SetValue(PouControllerProperty, value); }
        }

        #endregion

        #region GrafcetPresenterManager

        /// <summary>
        /// Dependency property used for GrafcetPresenterManager
        /// </summary>
        public static readonly DependencyProperty GrafcetPresenterManagerProperty =
            DependencyProperty.Register("GrafcetPresenterManager", typeof (IGrafcetPresenterManager), typeof (GrafcetEditor),
                                        new PropertyMetadata(OnGrafcetPresenterManagerChanged));

        public IGrafcetPresenterManager GrafcetPresenterManager
        {
            get { return (IGrafcetPresenterManager)GetValue(GrafcetPresenterManagerProperty); }
            set { SetValue(GrafcetPresenterManagerProperty, value); }
        }

        #endregion

        #region DoExport

        /// <summary>
        /// Dependency property used for DoExport
        /// </summary>
        public static readonly DependencyProperty DoExportProperty =
            DependencyProperty.Register("DoExport", typeof (bool), typeof (GrafcetEditor),
                                        new PropertyMetadata(false));

        /// <summary>
        /// Read only when SetGrafcetPresenter runs, where it is passed to GetGrafcetPresenter; its
        /// metadata has no change callback, so it must be set before PouController or
        /// GrafcetPresenterManager to have any effect.
        /// </summary>
        public bool DoExport
        {
            get { return (bool)GetValue(DoExportProperty); }
            set { SetValue(DoExportProperty, value); }
        }

        #endregion

        /// <summary>
        /// Both property callbacks call the same method, so the two properties can be bound in
        /// either order; the presenter appears once both have values.
        /// </summary>
        private static void OnPouControllerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grafcetEditor = d as GrafcetEditor;
            if (grafcetEditor != null)
            {
                grafcetEditor.SetGrafcetPresenter();
            }
        }

        private static void OnGrafcetPresenterManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grafcetEditor = d as GrafcetEditor;
            if (grafcetEditor != null)
            {
                grafcetEditor.SetGrafcetPresenter();
            }
        }

        /// <summary>
        /// Does nothing while no presenter manager is bound, so a controller change that arrives
        /// without a manager leaves the previous presenter and DataContext in place.
        /// </summary>
        private void SetGrafcetPresenter()
        {
            if (GrafcetPresenterManager != null)
            {
                var grafcetController = PouController as GrafcetController;
                if (grafcetController != null)
                {
                    // Update grafcet controller
                    _grafcetPresenter = GrafcetPresenterManager.GetGrafcetPresenter(grafcetController, this, DoExport);
                    // A value of -1 marks that no cell has been recorded for a context menu, the
                    // same reset that OnContextMenuClosing applies.
                    _grafcetPresenter.ColumnAtContextMenuOpening = -1;
                    _grafcetPresenter.RowAtContextMenuOpening = -1;
                    DataContext = _grafcetPresenter;
                    _grafcetPresenter.GrafcetController.UpdateMonitoredDescriptors();
                    //If GrafcetEditor is recreated, it is necessary to update the redraw manager
                    if (_automaticLinksRedraw != null)
                    {
                        // The previous redraw helper is disposed before a new one is created for
                        // the new presenter, so only one helper stays tied to this editor.
                        _automaticLinksRedraw.Dispose();
                    }
                    _automaticLinksRedraw = new AutomaticLinksRedraw(this, _grafcetPresenter);
                }
                else
                {
                    if (_grafcetPresenter != null)
                    {
                        // The view is detached from the presenter and monitoring is stopped before
                        // the presenter is dropped.
                        _grafcetPresenter.SetGrafcetEditorView(null);
                        _grafcetPresenter.GrafcetController.StopMonitoring();
                        // Save a snapshot of the selected grafcet pou, its scrollbar positionsand zoom value in the presenter's cache
                        GrafcetPresenterManager.LastSelectedGrafcetPou = _grafcetPresenter.GrafcetController.Pou.Id;
                        GrafcetPresenterManager.LastPositionValues = diagram.Panel.Position;
                        GrafcetPresenterManager.LastScaleValue = diagram.Panel.Scale;
                        GrafcetPresenterManager.GrafcetNodeSelectedId = Guid.Empty;
                    }
                    // Clearing DataContext unbinds the diagram from the old presenter's data.
                    DataContext = null;
                    _grafcetPresenter = null;
                    //If GrafcetEditor is recreated, it is necessary to dispose the redraw manager
                    if (_automaticLinksRedraw != null)
                    {
                        _automaticLinksRedraw.Dispose();
                    }
                    _automaticLinksRedraw = null;
                }
            }
        }

        /// <summary>
        /// Detaches the handlers added in OnGrafcetEditorLoaded so the diagram no longer notifies
        /// an unloaded editor.
        /// </summary>
        private void OnGrafcetEditorUnloaded(object sender, RoutedEventArgs e)
        {
            if (diagram != null)
            {
                diagram.MouseMove -= OnDiagramMouseMove;
                diagram.InitialLayoutCompleted -= OnDiagramLayoutCompleted;
            }
        }

        private void OnGrafcetEditorLoaded(object sender, RoutedEventArgs e)
        {
            // Sets fixed panel bounds, a zoom range from 0.25 to 4 and a starting scale of 1/√2
            // (about 0.707). Auto scrolling starts within 200 pixels of any edge after a 100 ms
            // delay.
            diagram.MaxWidth = 2420;
            diagram.Panel.FixedBounds = new Rect(20, 180, 7440, 7120);
            diagram.Panel.MinimumScale = 0.25;
            diagram.Panel.MaximumScale = 4;
            diagram.Panel.Scale = 1 / Math.Sqrt(2);
            diagram.Panel.AutoScrollRegion = new Thickness(200, 200, 200, 200);
            diagram.Panel.AutoScrollDelay = 100;
            // Mouse moves are forwarded as MouseMoved events, and the initial layout triggers
            // restoring the saved selection or view.
            diagram.MouseMove += OnDiagramMouseMove;
            diagram.InitialLayoutCompleted += OnDiagramLayoutCompleted;
        }

        /// <summary>
        /// Raises MouseMoved with the pointer position in model coordinates, as given by
        /// GetLastMousePoint, and only when something has subscribed.
        /// </summary>
        private void OnDiagramMouseMove(object sender, MouseEventArgs e)
        {
            if (MouseMoved != null)
            {
                MouseMoved(this, new MousePointEventArgs(GetLastMousePoint()));
            }
        }

        /// <summary>
        /// Runs after the diagram's first layout. If the stored node id maps to a grafcet element
        /// with a displayed view model, that node is selected and centered. Otherwise, when this
        /// pou is the one last left, the stored scale and scroll position are restored.
        /// </summary>
        private void OnDiagramLayoutCompleted(object sender, DiagramEventArgs e)
        {
            if (GrafcetPresenterManager != null)
            {
                IGrafcetElement grafcetElement = _grafcetPresenter.GrafcetController.Pou.GetParentGrafcetElementByPouId(GrafcetPresenterManager.GrafcetNodeSelectedId);

                if (grafcetElement != null)
                {
                    // Should give back the dispayed node
                    GrafcetNodeViewModel vm = _grafcetPresenter.GetViewModel(grafcetElement);
                    if (vm != null)
                    {
                        // Reload scale value before select node
                        diagram.Panel.Scale = GrafcetPresenterManager.LastScaleValue;

                        // Select node
                        SelectNode(vm);
                    }
                }
                else if (PouController.Pou.Id == GrafcetPresenterManager.LastSelectedGrafcetPou)
                {
                    // Reload scale value and scrollbar position
                    diagram.Panel.Scale = GrafcetPresenterManager.LastScaleValue;
                    diagram.Panel.Position = GrafcetPresenterManager.LastPositionValues;
                }
            }
        }

        /// <summary>
        /// Event raise when the user uses double click to select a grafcet element
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnGrafcetElementClick(object sender, MouseButtonEventArgs args)
        {
            // Only double clicks act. A click on a selected node opens its pou, and a click on
            // empty space tries to add a step.
            if (args.ClickCount == 2)
            {
                if (diagram.SelectedNode != null)
                {
                    // The selected node's data is cast directly to GrafcetNodeViewModel.
                    var grafcetNodeViewModel = ((GrafcetNodeViewModel) diagram.SelectedNode.Data);
                    if (grafcetNodeViewModel.GrafcetElementType == GrafcetElementType.GrafcetNodeStep)
                    {
                        // For a step, the controller of the step's own pou becomes the selected
                        // pou controller in the workspace.
                        var grafcetNodeStep = ((GrafcetNodeStep) grafcetNodeViewModel.GrafcetElement);
                        IlLadderController ilLadderController =
                            _programWorkspaceController.GetPouController(grafcetNodeStep.StepIlLadderPou);
                        _programWorkspaceController.SelectedPouController = ilLadderController;
                    }
                    else if (grafcetNodeViewModel.GrafcetElementType == GrafcetElementType.GrafcetTransition)
                    {
                        var grafcetTransition = ((GrafcetTransition) grafcetNodeViewModel.GrafcetElement);
                        IlLadderController ilLadderController =
                            _programWorkspaceController.GetPouController(grafcetTransition.TransitionPou);
                        // For a transition, the pou is opened only when a controller is returned,
                        // and its first rung is selected before the pou is switched.
                        if (ilLadderController != null)
                        {
                            ilLadderController.SelectedRung = ilLadderController.Rungs.First();
                            _programWorkspaceController.SelectedPouController = ilLadderController;
                        }
                    }
                }
                else
                {
                    //we add a step
                    var grafcetPresenter = (GrafcetPresenter)DataContext;
                    // The double-clicked model point is converted into a grid row and column. A
                    // step is added there only if editing is allowed and CanAddStep accepts the
                    // cell, and the new step then becomes the only selected element.
                    var grafcetColumn = GrafcetHelper.GetGrafcetColumn(diagram.LastMousePointInModel);
                    var grafcetRow = GrafcetHelper.GetGrafcetRow(diagram.LastMousePointInModel);
                    if (grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration && grafcetPresenter.GrafcetController.CanAddStep(grafcetRow, grafcetColumn))
                    {
                        var nodeGrafcetStep = grafcetPresenter.GrafcetController.AddStep(grafcetRow, grafcetColumn);
                        diagram.UnselectAll();
                        diagram.SelectElement(grafcetPresenter.GetViewModel(nodeGrafcetStep));
                    }
                }
            }
        }
        /// <summary>
        /// Redirect to tool page when we press on Grafcet status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGrafcetStatusMouseClick(object sender, MouseButtonEventArgs e)
        {
            // Switches the workspace to the program view and publishes a tree-selection event of
            // type Grafcet. Nothing happens when no presenter is bound.
            if (_grafcetPresenter != null)
            {
                var programWorkspacePresenter = (ProgramWorkspacePresenter)_programWorkspaceController;
                programWorkspacePresenter.DisplayedView = WorkspaceViewType.Program;

                var e1 = new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.Grafcet };
                //raise event
                PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(e1);
            }
        }

        private void OnZoomSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //// Zoom point can be updated by framework "DiagramZoomSlider" that replaces "Panel.ZoomPoint" 
            //// by "Diagram.LastMousePointInPanel" or the center of the scrollview when calling "Panel.Zoom" function.
            //// If we change scale value after zoom point update, coordinates are NaN.
            //// To avoid this issue, position is set to the top left point of the diagramm bounds in geometric order.
            var position = diagram.Panel.ZoomPoint;
            // If the zoom point has a NaN coordinate, the panel position is reset to the top-left
            // of the diagram bounds so a later scale change does not produce NaN coordinates.
            if (double.IsNaN(position.X) || double.IsNaN(diagram.Panel.ZoomPoint.Y))
            {
                diagram.Panel.Position = diagram.Panel.DiagramBounds.TopLeft;
            }
        }

        #region IGrafcetEditorView

        #region IGrafcetEditorView methods

        /// <summary>
        /// Update selection and position of a node by grafcet element valu 
        /// </summary>
        /// <param name="nodeViewModel">The node view model</param>
        public void SelectNode(GrafcetNodeViewModel nodeViewModel)
        {
            // Looks up the diagram part bound to the view model, then selects and centers it. If
            // no part is found, the selection is left unchanged.
            Part partToSelect = diagram.PartManager.FindNodeForData(nodeViewModel, diagram.Model);
            if (partToSelect != null)
            {
                diagram.Select(partToSelect);
                diagram.Panel.CenterPart(partToSelect);
            }
        }

        public void Display(string message, string title, InformationLevel level)
        {
            throw new NotSupportedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level,
                                     QuestionResponses possibleResponses)
        {
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Access to the diagram inside
        /// </summary>
        /// <returns></returns>
        public Diagram GetDiagram()
        {
            // Removes the diagram from GrafcetBorder so the caller can place it under another
            // parent, since a WPF element can have only one parent. After this call the editor no
            // longer shows the diagram.
            GrafcetBorder.Child = null;
            return diagram;
        }

        public void InvalidateNode(GrafcetNodeViewModel vm)
        {
            // Finds the node bound to the view model and refreshes its layout. A view model with
            // no node is ignored.
            Node node = diagram.PartManager.FindNodeForData(vm, _grafcetPresenter);
            if (node != null)
            {
                node.UpdateLayout();
            }
        }

        #endregion

        #region IDiagramGrafcetView methods

        /// <summary>
        /// Return the last diagram position of the mouse
        /// </summary>
        /// <returns>The last diagram position of the mouse</returns>
        public Point GetLastMousePoint()
        {
            // Position in model coordinates, the same coordinates that GrafcetHelper turns into
            // grid rows and columns.
            var lastMousePoint = diagram.LastMousePointInModel;
            return new Point(lastMousePoint.X, diagram.LastMousePointInModel.Y);
        }

        /// <summary>
        /// Return a list of selected grafcet element in diagram
        /// </summary>
        /// <returns>List of selected elements</returns>
        public IList<IGrafcetElement> GetSelectedElements()
        {
            // Only selected nodes whose data is a GrafcetNodeViewModel are kept, so selected links
            // and other parts are left out, and the result is a new list.
            IEnumerable<Node> selectedNodes = diagram.SelectedParts.OfType<Node>();
            return selectedNodes.Where(node => node.Data as GrafcetNodeViewModel != null).Select(
                node => ((GrafcetNodeViewModel) node.Data).GrafcetElement).ToList();
        }

        /// <summary>
        /// Search Link by view model
        /// </summary>
        /// <param name="linkViewModel">The link view model</param>
        /// <returns>The first link which is Grafcet element</returns>
        public Northwoods.GoXam.Link GetLinkByViewModel(GrafcetLinkViewModel linkViewModel)
        {
            if (diagram != null)
            {
                // Matches by reference on the link's data and returns null when no link carries
                // this view model.
                return diagram.Links.FirstOrDefault(l => l.Data == linkViewModel);
            }
            return null;
        }

        /// <summary>
        /// Search Link by Step node view model
        /// </summary>
        /// <param name="nodeViewModel">StepViewModel</param>
        /// <returns>Collection of Link which are grafcet element</returns>
        public IEnumerable<Northwoods.GoXam.Link> GetLinkByViewModel(GrafcetNodeViewModel nodeViewModel)
        {
            if (diagram != null)
            {
                // Keeps links whose data is a non-internal GrafcetLinkViewModel and that start or
                // end at the given node, so both incoming and outgoing links are returned. When
                // there is no diagram the result is null, not an empty sequence.
                return diagram.Links.Where(l => l.Data is GrafcetLinkViewModel && 
                    !((GrafcetLinkViewModel)l.Data).IsInternalLink &&
                    (((GrafcetLinkViewModel)l.Data).ToGrafcetNodeViewModel == nodeViewModel ||
                     ((GrafcetLinkViewModel)l.Data).FromGrafcetNodeViewModel == nodeViewModel));
            }
            return null;
        }

        #endregion

        #endregion

        /// <summary>
        /// Records the grid cell under the pointer for the context menu commands. A cell outside
        /// rows and columns 0 to 31 marks the event handled, which stops the menu from opening; for
        /// example row 32 or column -1 blocks it, while row 31 and column 0 are allowed.
        /// </summary>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Find the node we right clicked on
            if (_grafcetPresenter != null)
            {
                _grafcetPresenter.ColumnAtContextMenuOpening = GrafcetHelper.GetGrafcetColumn(diagram.LastMousePointInModel);
                _grafcetPresenter.RowAtContextMenuOpening = GrafcetHelper.GetGrafcetRow(diagram.LastMousePointInModel);
                if (_grafcetPresenter.RowAtContextMenuOpening < 0 ||
                    _grafcetPresenter.RowAtContextMenuOpening >= 32 ||
                    _grafcetPresenter.ColumnAtContextMenuOpening < 0 ||
                    _grafcetPresenter.ColumnAtContextMenuOpening >= 32)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Resetting both values to -1 after the menu closes keeps a stale cell from reaching later
        /// commands.
        /// </summary>
        protected override void OnContextMenuClosing(ContextMenuEventArgs e)
        {
            base.OnContextMenuClosing(e);
            if (_grafcetPresenter != null)
            {
                //Reset mouse location on context menu closing processing
                _grafcetPresenter.ColumnAtContextMenuOpening = -1;
                _grafcetPresenter.RowAtContextMenuOpening = -1;
            }
        }
    }

    /// <summary>
    /// GrafcetLayoutManager is an override of LayoutManager
    /// </summary>
    public class GrafcetLayoutManager : LayoutManager
    {
        /// <summary>
        /// This part can't be layouted
        /// </summary>
        public override bool CanLayoutPart(Part p, IDiagramLayout lay)
        {
            // Refusing every part means the layout manager never moves nodes or links, so parts
            // keep the positions they are given.
            return false;
        }
    }
}
