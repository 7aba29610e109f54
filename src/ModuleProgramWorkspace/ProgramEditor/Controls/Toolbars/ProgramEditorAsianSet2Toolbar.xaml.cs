/*
 * Hosts a program-editor toolbar that takes its IlLadderController from the DataContext and opens
 * menus when that controller raises OpenLadderMenuRequested. Each time the control loads, it puts
 * a tooltip template into an adorner on the nearest PouView ancestor and removes any adorner added
 * on an earlier load. Menu opening and key handling are passed to ProgramEditorToolbarHelper along
 * with the toolbar itself, which exposes its menu headers and first items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public partial class ProgramEditorAsianSet2Toolbar : IProgramEditorToolbar
    {
        /// <summary>
        /// Null whenever the DataContext is not an IlLadderController; this toolbar is subscribed
        /// only to the controller held here.
        /// </summary>
        private IlLadderController _ilLadderController;
        /// <summary>
        /// The layer and adorner from the last Loaded are kept because Loaded can fire again after
        /// re-attachment, and the old adorner must be removed from the layer it was added to.
        /// </summary>
        private AdornerLayer _toolTipAdornerLayer;
        private Adorner _toolTipAdorner;

        public IlLadderController IlLadderController
        {
            get { return _ilLadderController; }
        }

        public MenuItem FunctionBlocksMenuHeader
        {
            get
            {
                return functionBlocksMenuHeader;
            }
        }

        public MenuItem XorMenuHeader
        {
            get
            {
                return xorMenuHeader;
            }
        }

        public MenuItem OtherMenuHeader
        {
            get
            {
                return otherMenuHeader;
            }
        }

        public MenuItem FirstFunctionBlockMenuItem
        {
            get
            {
                return firstFunctionBlockMenuItem;
            }
        }

        public MenuItem FirstXorMenuItem
        {
            get
            {
                return firstXorMenuItem;
            }
        }

        public MenuItem FirstOtherMenuItem
        {
            get
            {
                return firstOtherMenuItem;
            }
        }

        public ProgramEditorAsianSet2Toolbar()
        {
            InitializeComponent();
            this.InitializeMenus();

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            PouView pouView = TreeHelper.FindVisualAncestor<PouView>(this);
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(pouView);
            var dataTemplate = (DataTemplate)FindResource("AsianSet2ToolBarToolTipTemplate");
            // LoadContent builds a new visual tree on each call, so every load gets its own
            // tooltip content.
            var uc = new UserControl { Content = dataTemplate.LoadContent() };
            // Removal uses the stored layer rather than the current one, since the PouView
            // ancestor may have changed.
            if (_toolTipAdornerLayer != null && _toolTipAdorner != null)
            {
                _toolTipAdornerLayer.Remove(_toolTipAdorner);
            }

            _toolTipAdorner = new AdornerContainer(pouView, uc);
            _toolTipAdornerLayer = adornerLayer;
            adornerLayer.Add(_toolTipAdorner);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first means a replaced controller can no longer open menus on this
            // toolbar, and its handler no longer holds a reference to it.
            if (_ilLadderController != null)
            {
                _ilLadderController.OpenLadderMenuRequested -= OnOpenMenuRequested;
            }

            _ilLadderController = DataContext as IlLadderController;

            if (_ilLadderController != null)
            {
                _ilLadderController.OpenLadderMenuRequested += OnOpenMenuRequested;
            }
        }

        private void OnOpenMenuRequested(object sender, ProgramLadderToolbarEventArgs eventArgs)
        {
            ProgramEditorToolbarHelper.OpenMenu(this, eventArgs.LadderAction);
        }

        private void OnMenuItemKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Handled takes the helper's result, so keys the helper declines keep routing.
            e.Handled = ProgramEditorToolbarHelper.HandleKeyUp(this, e.Key, sender as MenuItem);
        }
    }
}
