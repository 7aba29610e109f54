/*
 * View model of an or-fork bar, with one input port fed from the step above and one output port
 * for each transition it leads to. It follows its model: each transition added to or removed from
 * To makes or removes a link, and any change of To, or a change of From, lays the bar out again.
 * Layout puts the bar on the step's row, stretches it from the leftmost to the rightmost port
 * column and places each port as an offset from the bar's left end. UnsubscribeEvent takes the
 * model handlers off again.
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
    /// Node of an or-fork: a bar under its step, as wide as the transitions it leads to.
    /// </summary>
    public class GrafcetOrForkNodeViewModel : GrafcetSingleInputMultipleOutput
    {
        public GrafcetOrForkNodeViewModel(IGrafcetActions actions, GrafcetOrFork grafcetElement)
            : base(grafcetElement, actions, 4)
        {
            // The model holds these handlers until UnsubscribeEvent removes them.
            grafcetElement.To.CollectionChanged += this.OnGrafcetElementToCollectionChanged;
            grafcetElement.PropertyChanged += this.OnGrafcetElementPropertyChanged;
        }

        public GrafcetOrFork GrafcetElement
        {
            get { return (GrafcetOrFork)this._grafcetElement; }
        }

        public override void OnUpdateLayoutRequested()
        {
            // The step reached from this node sets the input column. Without a step the input
            // keeps its last column and the bar goes to row 0.
            var step = this._grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step).FirstOrDefault();
            if (step != null)
            {
                this.GrafcetInputPortViewModel.Column = step.Column;
            }

            int leftmost = this.GrafcetInputPortViewModel.Column;
            int rightmost = leftmost;
            if (this.GrafcetOutputPortViewModel.Count > 0)
            {
                // The bar spans every port column. Example: an input at column 2 and outputs at 1
                // and 4 give leftmost 1 and rightmost 4.
                leftmost = Math.Min(this.GrafcetOutputPortViewModel.Min(p => p.Column), leftmost);
                rightmost = Math.Max(this.GrafcetOutputPortViewModel.Max(p => p.Column), rightmost);
            }

            this.Row = step != null ? step.Row : 0;
            this.Column = leftmost;
            // Each column is 220 wide. For columns 1 to 4 the width is 220 * 3 + 2 = 662.
            this.Width = 220 * (rightmost - leftmost) + 2;
            // Grid position to screen position: leftmost column 1 on row 0 gives x = 220 * 2 + 50
            // - 1 = 489 and y = 220 * 1 + 140 = 360.
            this.Location = new Point(220 * (leftmost + 1) + 50 - 1, 220 * (this.Row + 1) + 140);
            foreach (var port in this.GrafcetOutputPortViewModel)
            {
                // Offsets are measured from the bar's left end, so the leftmost port is at 0.
                port.HorizontalOffset = (port.Column - leftmost) * 220;
            }

            this.GrafcetInputPortViewModel.HorizontalOffset = (this.GrafcetInputPortViewModel.Column - leftmost) * 220;
            this._grafcetActions.ForceRedraw(this);
        }

        public override void OnCreateLinksRequested()
        {
            foreach (var child in this.GrafcetElement.To)
            {
                this.CreateLink(child);
            }
        }

        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            // The fork has a single input port. Each caller takes it over and moves it to the
            // column it asks for.
            this.GrafcetInputPortViewModel.Column = desiredColumn;
            this.GrafcetInputPortViewModel.ParentElement = sourceViewModel;
            return this.GrafcetInputPortViewModel;
        }

        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            return this.CreateOrUpdatePortColumn(sourceViewModel, column);
        }

        protected override void ResetTransitionColumn()
        {
        }

        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            // ToList walks a copy, so ports can be placed again while they are being enumerated.
            // Each port that has a source follows that source's current column; ports without one
            // stay where they are.
            foreach (var port in this.GrafcetOutputPortViewModel.Where(p => p.ParentElement != null).ToList())
            {
                this.GetOutputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            this.GrafcetElement.To.CollectionChanged -= this.OnGrafcetElementToCollectionChanged;
            this.GrafcetElement.PropertyChanged -= this.OnGrafcetElementPropertyChanged;
        }

        private void OnGrafcetElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "From")
            {
                this.OnUpdateLayoutRequested();
            }
        }

        private void OnGrafcetElementToCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first item of an Add or Remove change is linked or unlinked.
                this.CreateLink(e.NewItems[0] as IGrafcetElement);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.RemoveLink(e.OldItems[0] as IGrafcetElement);
            }

            // Any change of To, of every kind, lays the bar out again.
            this.OnUpdateLayoutRequested();
        }
    }
}
