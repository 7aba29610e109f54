/*
 * Code-behind for a ladder-editor toolbar that exposes its menu headers and their first items to
 * shared helper code, and routes menu requests and key presses to ProgramEditorToolbarHelper. It
 * follows the IlLadderController held in its DataContext and opens a menu whenever that controller
 * raises OpenLadderMenuRequested. On each load it adds a tooltip adorner, built from a resource
 * template, to the adorner layer of the enclosing PouView.
 */
#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    using DevExpress.Xpf.Core;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

    public partial class ProgramEditorEuropeanToolbar : IProgramEditorToolbar
    {
        /// <summary>
        /// Holds the controller currently subscribed to, so the handler can be detached from it
        /// when the DataContext changes.
        /// </summary>
        private IlLadderController _ilLadderController;

        /// <summary>
        /// Kept with its layer so a later load can remove the adorner it added before.
        /// </summary>
        private Adorner _toolTipAdorner;

        private AdornerLayer _toolTipAdornerLayer;

        public IlLadderController IlLadderController
        {
            get { return _ilLadderController; }
        }

        public MenuItem FunctionBlocksMenuHeader
        {
            get { return this.functionBlocksMenuHeader; }
        }

        public MenuItem XorMenuHeader
        {
            get { return this.xorMenuHeader; }
        }

        public MenuItem OtherMenuHeader
        {
            get { return this.otherMenuHeader; }
        }

        public MenuItem FirstFunctionBlockMenuItem
        {
            get { return this.firstFunctionBlockMenuItem; }
        }

        public MenuItem FirstXorMenuItem
        {
            get { return this.firstXorMenuItem; }
        }

        public MenuItem FirstOtherMenuItem
        {
            get { return this.firstOtherMenuItem; }
        }

        public ProgramEditorEuropeanToolbar()
        {
            this.InitializeComponent();
            this.InitializeMenus();
            this.DataContextChanged += this.OnDataContextChanged;
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// WPF can raise Loaded more than once, for example when the toolbar is re-added to the
        /// visual tree. Removing the earlier adorner first keeps only one tooltip adorner in the
        /// layer.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (this._toolTipAdorner != null && this._toolTipAdornerLayer != null)
            {
                this._toolTipAdornerLayer.Remove(this._toolTipAdorner);
            }

            // The adorner is attached to the nearest PouView ancestor, so the tooltip is laid out
            // over the whole POU view rather than just this toolbar.
            var pouView = TreeHelper.FindVisualAncestor<PouView>(this);

            var parentView = AdornerLayer.GetAdornerLayer(pouView);
            var template = (DataTemplate) FindResource("EuropeanToolBarToolTipTemplate");
            var toolTipContentControl = new UserControl
            {
                Content = template.LoadContent()
            };
            this._toolTipAdorner = new AdornerContainer(pouView, toolTipContentControl);
            this._toolTipAdornerLayer = parentView;
            parentView.Add(this._toolTipAdorner);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the old controller stops it from opening menus on this toolbar after
            // the DataContext moves on.
            if (this._ilLadderController != null)
            {
                this._ilLadderController.OpenLadderMenuRequested -= this.OnOpenMenuRequested;
            }

            // A DataContext that is not an IlLadderController leaves the field null, so nothing is
            // subscribed.
            this._ilLadderController = this.DataContext as IlLadderController;

            if (this._ilLadderController != null)
            {
                this._ilLadderController.OpenLadderMenuRequested += this.OnOpenMenuRequested;
            }
        }

        private void OnOpenMenuRequested(object sender, ProgramLadderToolbarEventArgs eventArgs)
        {
            ProgramEditorToolbarHelper.OpenMenu(this, eventArgs.LadderAction);
        }

        private void OnMenuItemKeyUp(object sender, KeyEventArgs e)
        {
            // The helper's result decides Handled, so keys it does not handle keep routing. The
            // sender is null when it is not a MenuItem.
            e.Handled = ProgramEditorToolbarHelper.HandleKeyUp(this, e.Key, sender as MenuItem);
        }
    }
}
