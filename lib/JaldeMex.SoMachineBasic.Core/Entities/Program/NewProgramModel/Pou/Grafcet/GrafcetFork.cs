/*
 * A fork keeps one incoming link and a notifying collection of outgoing links. That collection is
 * created once in the constructor and is then only filled or refilled, never replaced. Copying
 * values, copying links and saving state follow the same calls as the other elements, and
 * RestoreState hands the refilling to the junction's Refill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A fork of a Grafcet: one element leads to it, it leads to several.
    /// </summary>
    public abstract class GrafcetFork : GrafcetElement, IGrafcetMultipleOutputsElement
    {
        private IGrafcetElement _from;

        protected GrafcetFork()
        {
            this.To = new ObservableCollection<IGrafcetElement>();
        }

        public IGrafcetElement From
        {
            get { return this._from; }
            set { this.SetValue(ref this._from, value, "From"); }
        }

        public ObservableCollection<IGrafcetElement> To { get; private set; }

        public override IEnumerable<IGrafcetElement> Next
        {
            get { return this.To; }
        }

        public override IEnumerable<IGrafcetElement> Previous
        {
            get { return this.From == null ? Enumerable.Empty<IGrafcetElement>() : new[] { this.From }; }
        }

        /// <summary>
        /// Creates the runtime type through its parameterless constructor, so every fork subclass
        /// needs one. The new instance gets a fresh id and empty links.
        /// </summary>
        public override GrafcetElement CopyValues()
        {
            return (GrafcetElement)Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// Appends to To, so this expects a fresh copy whose To is still empty.
        /// </summary>
        public override void CopyLinks(GrafcetElement source, Func<IGrafcetElement, IGrafcetElement> copyOf)
        {
            var fork = (GrafcetFork)source;
            this.From = copyOf(fork.From);
            foreach (var next in fork.To)
            {
                this.To.Add(copyOf(next));
            }
        }

        /// <summary>
        /// ToList snapshots the outgoing links, so later edits to To leave the saved state
        /// unchanged.
        /// </summary>
        public override object SaveState()
        {
            return Tuple.Create(this.From, this.To.ToList());
        }

        public override void RestoreState(object state)
        {
            var values = (Tuple<IGrafcetElement, List<IGrafcetElement>>)state;
            this.From = values.Item1;
            GrafcetJunction.Refill(this.To, values.Item2);
        }
    }
}
