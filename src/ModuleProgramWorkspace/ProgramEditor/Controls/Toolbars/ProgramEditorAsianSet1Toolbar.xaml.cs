/*
 * Code-behind for a ladder editor toolbar. It exposes its XAML menu headers and first items
 * through IProgramEditorToolbar, so the shared ProgramEditorToolbarHelper extensions can fill,
 * open, close and navigate those menus. The constructor fills the menus and then tracks the data
 * context: when the context is an IlLadderController, the toolbar subscribes to its
 * OpenLadderMenuRequested event and opens the matching menu. On each Loaded, the toolbar lays a
 * tooltip template as an adorner over its enclosing PouView and first removes any adorner it added
 * on an earlier load.
 */
using DevExpress.Xpf.Core;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Interaction logic for ProgramEditorAsianSet1Toolbar.xaml
    /// </summary>
    public partial class ProgramEditorAsianSet1Toolbar : UserControl, IProgramEditorToolbar
    {
        /// <summary>
        /// The current data context as a controller, or null. It is kept so the event handler can
        /// be detached when the context changes.
        /// </summary>
        private IlLadderController _ilLadderController;
        /// <summary>
        /// This layer and the adorner added on the last load are kept as a pair, so the next load
        /// can remove them before adding a new one.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private AdornerContainer _adornerContainer;

        public IlLadderController IlLadderController
        {
            get { return _ilLadderController; }
        }

        public MenuItem FunctionBlocksMenuHeader
        {
            get { return functionBlocksMenuHeader; }
        }

        public MenuItem XorMenuHeader
        {
            get { return xorMenuHeader; }
        }

        public MenuItem OtherMenuHeader
        {
            get { return otherMenuHeader; }
        }

        public MenuItem FirstFunctionBlockMenuItem
        {
            get { return firstFunctionBlockMenuItem; }
        }

        public MenuItem FirstXorMenuItem
        {
            get { return firstXorMenuItem; }
        }

        public MenuItem FirstOtherMenuItem
        {
            get { return firstOtherMenuItem; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ProgramEditorAsianSet1Toolbar()
        {
            InitializeComponent();
            this.InitializeMenus();

            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can fire more than once, for example when the control re-enters the visual
            // tree. Removing the earlier adorner here keeps a single tooltip overlay instead of
            // stacking them.
            if (_adornerLayer != null && _adornerContainer != null)
            {
                _adornerLayer.Remove(_adornerContainer);
                _adornerLayer = null;
                _adornerContainer = null;
            }
            // The toolbar must sit inside a PouView, because the adorner is laid over that view
            // and not over the toolbar.
            PouView view = TreeHelper.FindVisualAncestor<PouView>(this);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(view);
            var template = (DataTemplate)FindResource("AsianSet1ToolBarToolTipTemplate");

            UserControl adorner = new UserControl { Content = template.LoadContent() };
            _adornerContainer = new AdornerContainer(view, adorner);
            layer.Add(_adornerContainer);
            _adornerLayer = layer;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler is detached from the previous controller first, so an old controller can
            // no longer open this toolbar's menus.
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
            // The ladder action picks the menu: for example, OpenCoilsMenu and AddOther both open
            // the other menu.
            this.OpenMenu(eventArgs.LadderAction);
        }

        private void OnMenuItemKeyUp(object sender, KeyEventArgs e)
        {
            // Routes to the shared key handling. Only Escape leaves the event unhandled.
            e.Handled = this.HandleKeyUp(e.Key, sender as MenuItem);
        }
    }
}
