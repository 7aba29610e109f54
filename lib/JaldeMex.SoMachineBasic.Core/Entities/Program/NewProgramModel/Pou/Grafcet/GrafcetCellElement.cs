/*
 * Places a step or a transition on the grid and links it to at most one element before it and one
 * after it; the grid and link setters go through SetValue. Next and Previous turn each single link
 * into a one-item sequence, or an empty one when the link is null. CopyLinks and the SaveState and
 * RestoreState pair let copies and undo of a Grafcet reach every kind of element through the same
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A step or a transition: its cell of the Grafcet's grid, the element before it and after it,
    /// and its POU (the step's actions or the transition's condition).
    /// </summary>
    public abstract class GrafcetCellElement : GrafcetElement
    {
        private int _row;
        private int _column;
        private IGrafcetElement _from;
        private IGrafcetElement _to;

        /// <summary>
        /// The POU is fixed here and its setter is private, so RestoreState changes the POU's step
        /// number but never swaps the POU itself.
        /// </summary>
        protected GrafcetCellElement(GrafcetStepPou pou)
        {
            this.ElementPou = pou;
        }

        public int Row
        {
            get { return this._row; }
            set { this.SetValue(ref this._row, value, "Row"); }
        }

        public int Column
        {
            get { return this._column; }
            set { this.SetValue(ref this._column, value, "Column"); }
        }

        public IGrafcetElement From
        {
            get { return this._from; }
            set { this.SetValue(ref this._from, value, "From"); }
        }

        public IGrafcetElement To
        {
            get { return this._to; }
            set { this.SetValue(ref this._to, value, "To"); }
        }

        /// <summary>
        /// Gets the POU of the element.
        /// </summary>
        public GrafcetStepPou ElementPou { get; private set; }

        public override IEnumerable<IGrafcetElement> Next
        {
            get { return this.To == null ? Enumerable.Empty<IGrafcetElement>() : new[] { this.To }; }
        }

        public override IEnumerable<IGrafcetElement> Previous
        {
            get { return this.From == null ? Enumerable.Empty<IGrafcetElement>() : new[] { this.From }; }
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the source is also a cell element. Both
        /// links go through copyOf, which in GrafcetPou.Clone maps null to null and throws for a
        /// neighbour that is not in its Elements.
        /// </summary>
        public override void CopyLinks(GrafcetElement source, Func<IGrafcetElement, IGrafcetElement> copyOf)
        {
            var cell = (GrafcetCellElement)source;
            this.From = copyOf(cell.From);
            this.To = copyOf(cell.To);
        }

        /// <summary>
        /// Links are kept as references to the neighbour objects, not copies. Of the POU only the
        /// step number is kept, so the POU's rungs are not part of the saved state.
        /// </summary>
        public override object SaveState()
        {
            return Tuple.Create(this.Row, this.Column, this.From, this.To, this.ElementPou.StepNumber);
        }

        public override void RestoreState(object state)
        {
            var values = (Tuple<int, int, IGrafcetElement, IGrafcetElement, int>)state;
            this.Row = values.Item1;
            this.Column = values.Item2;
            this.From = values.Item3;
            this.To = values.Item4;
            this.ElementPou.StepNumber = values.Item5;
        }
    }
}
