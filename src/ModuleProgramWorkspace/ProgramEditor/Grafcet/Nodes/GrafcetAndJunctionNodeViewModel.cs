/*
 * Lays out and links an and-junction node: its output port follows the first transition found
 * forwards from the junction, and its bar spans from the leftmost to the rightmost of its input
 * and output port columns, on that transition's row. It listens to its model element: a change of
 * To replaces the outgoing link, and removals from From drop input ports; both then lay the node
 * out again. Links are made through IGrafcetActions, so the node of the To element must exist when
 * OnCreateLinksRequested runs.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// Node of an and-junction: a double bar under the steps that lead to it, above its transition.
    /// </summary>
    public class GrafcetAndJunctionNodeViewModel : GrafcetMultipleInputSingleOutput
    {
        public GrafcetAndJunctionNodeViewModel(IGrafcetActions actions, GrafcetAndJunction grafcetElement)
            : base(grafcetElement, actions, 8)
        {
            grafcetElement.PropertyChanged += this.OnGrafcetElementPropertyChanged;
            grafcetElement.From.CollectionChanged += this.OnGrafcetElementFromCollectionChanged;
        }

        public GrafcetAndJunction GrafcetElement
        {
            get { return (GrafcetAndJunction)this._grafcetElement; }
        }

        public override void OnUpdateLayoutRequested()
        {
            // Searches forwards through Next past other element types; the first transition found
            // sets the output column and the row.
            var transition = this._grafcetActions.FindElementsTo<GrafcetTransitionNodeViewModel>(this, GrafcetElementType.Transition).FirstOrDefault();
            if (transition != null)
            {
                this.GrafcetOutputPortViewModel.Column = transition.Column;
            }

            // Output column 2 with input ports at columns 1 and 4 gives leftmost 1, rightmost 4
            // and a width of 220 * 3 + 2 = 662.
            int leftmost = this.GrafcetOutputPortViewModel.Column;
            int rightmost = leftmost;
            if (this.GrafcetInputPortViewModel.Count > 0)
            {
                leftmost = Math.Min(this.GrafcetInputPortViewModel.Min(p => p.Column), leftmost);
                rightmost = Math.Max(this.GrafcetInputPortViewModel.Max(p => p.Column), rightmost);
            }

            // Without a transition the junction is placed on row 0.
            this.Row = transition != null ? transition.Row : 0;
            this.Column = leftmost;
            this.Width = 220 * (rightmost - leftmost) + 2;
            // Leftmost 1 on row 3 gives a location of (220 * 2 + 50 - 1, 220 * 4 + 140) = (489,
            // 1020).
            this.Location = new Point(220 * (leftmost + 1) + 50 - 1, 220 * (this.Row + 1) + 140);
            foreach (var port in this.GrafcetInputPortViewModel)
            {
                // Offsets count 220 pixels per column from the bar's left end: a port at column 4
                // with leftmost 1 sits at 660.
                port.HorizontalOffset = (port.Column - leftmost) * 220;
            }

            this.GrafcetOutputPortViewModel.HorizontalOffset = (this.GrafcetOutputPortViewModel.Column - leftmost) * 220;
            // ForceRedraw does nothing while the presenter holds layout updates.
            this._grafcetActions.ForceRedraw(this);
        }

        public override void OnCreateLinksRequested()
        {
            if (this.GrafcetElement.To != null)
            {
                this.CreateLink();
            }
        }

        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            return this.CreateOrUpdatePortColumn(sourceViewModel, column);
        }

        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // There is a single output port: each call moves it to the column asked for and gives
            // it the asking node as its parent; force is ignored.
            this.GrafcetOutputPortViewModel.Column = column;
            this.GrafcetOutputPortViewModel.ParentElement = sourceViewModel;
            return this.GrafcetOutputPortViewModel;
        }

        protected override void ResetTransitionColumn()
        {
        }

        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            // Each input port with a parent moves to its parent's current column; ToList copies
            // the ports before the loop.
            foreach (var port in this.GrafcetInputPortViewModel.Where(p => p.ParentElement != null).ToList())
            {
                this.GetInputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            this.GrafcetElement.PropertyChanged -= this.OnGrafcetElementPropertyChanged;
            this.GrafcetElement.From.CollectionChanged -= this.OnGrafcetElementFromCollectionChanged;
        }

        private void CreateLink()
        {
            // The node of To must exist, as GetViewModel gives null otherwise; the output port
            // then takes the column the input port ended at.
            var inputPort = this._grafcetActions.GetViewModel(this.GrafcetElement.To).GetInputPortViewModel(this, this.GrafcetOutputPortViewModel.Column, false);
            this.GrafcetOutputPortViewModel.Column = inputPort.Column;
            this._grafcetActions.AddLink(this.GrafcetOutputPortViewModel, inputPort);
        }

        private void OnGrafcetElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "To")
            {
                // Removing first also clears the link when To has become null.
                this._grafcetActions.RemoveLink(this.GrafcetOutputPortViewModel);
                if (this.GrafcetElement.To != null)
                {
                    this.CreateLink();
                }

                this.OnUpdateLayoutRequested();
            }
        }

        private void OnGrafcetElementFromCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // A removed element's port is dropped and a reset drops every input port; added
                // elements get ports only through GetInputPortViewModel.
                this.RemovePort(e.OldItems[0] as IGrafcetElement);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RemoveAllInputPorts();
            }

            // Every change of From, additions included, lays the node out again.
            this.OnUpdateLayoutRequested();
        }
    }
}
