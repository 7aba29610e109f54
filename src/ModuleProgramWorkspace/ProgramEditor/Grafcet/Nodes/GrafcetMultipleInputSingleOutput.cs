/*
 * Base for Grafcet junction nodes that gather several incoming elements into a single outgoing
 * link. It keeps a bound collection of input ports, one for each element that leads to the node,
 * and one output port made with the node. Subclasses add input ports as their sources appear and
 * take them away through RemovePort for one source or RemoveAllInputPorts for all. ResetPortColumn
 * places the output port again beside the element it is attached to.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// A junction node: an input port per element that leads to it, one output port.
    /// </summary>
    public abstract class GrafcetMultipleInputSingleOutput : GrafcetNodeWithInternalLinkViewModel, IGrafcetMultipleInputPort, IGrafcetSingleOutputPort
    {
        /// <summary>
        /// The view is told of each port added or removed, so ports change inside this one
        /// collection, which is never replaced.
        /// </summary>
        private readonly ObservableCollection<GrafcetPortViewModel> _grafcetInputPortViewModel;
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;

        protected GrafcetMultipleInputSingleOutput(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height)
            : base(grafcetElement, grafcetActions, height)
        {
            this._grafcetInputPortViewModel = new ObservableCollection<GrafcetPortViewModel>();
            // The single output port is made once and belongs to this node.
            this._grafcetOutputPortViewModel = new GrafcetPortViewModel(this);
        }

        public ObservableCollection<GrafcetPortViewModel> GrafcetInputPortViewModel
        {
            get { return this._grafcetInputPortViewModel; }
        }

        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get { return this._grafcetOutputPortViewModel; }
        }

        protected override void ResetPortColumn()
        {
            var parent = this.GrafcetOutputPortViewModel.ParentElement;
            if (parent != null)
            {
                // Beside another node with an internal link, the output port keeps its own column;
                // beside any other node it takes that node's column. The port is then placed again
                // through this node's GetOutputPortViewModel.
                this.GetOutputPortViewModel(parent, parent is GrafcetNodeWithInternalLinkViewModel ? this.GrafcetOutputPortViewModel.Column : parent.Column, false);
            }
        }

        /// <summary>
        /// Takes away the input port of an element that no longer leads to this node.
        /// </summary>
        protected void RemovePort(IGrafcetElement grafcetElement)
        {
            var viewModel = this._grafcetActions.GetViewModel(grafcetElement);
            // Ports are matched on the element's view model, not on the element. With no port for
            // it nothing changes, so removing the same element twice does no harm.
            var port = this._grafcetInputPortViewModel.FirstOrDefault(p => p.ParentElement == viewModel);
            if (port != null)
            {
                this._grafcetInputPortViewModel.Remove(port);
            }
        }

        protected void RemoveAllInputPorts()
        {
            this._grafcetInputPortViewModel.Clear();
        }
    }
}
