/*
 * Mirrors the fork: several incoming links held in a notifying collection, and one outgoing link.
 * It also holds Refill, which both forks and junctions use to put a saved collection back without
 * replacing the collection object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A junction of a Grafcet: several elements lead to it, it leads to one.
    /// </summary>
    public abstract class GrafcetJunction : GrafcetElement, IGrafcetMultipleInputsElement
    {
        private IGrafcetElement _to;

        protected GrafcetJunction()
        {
            this.From = new ObservableCollection<IGrafcetElement>();
        }

        public ObservableCollection<IGrafcetElement> From { get; private set; }

        public IGrafcetElement To
        {
            get { return this._to; }
            set { this.SetValue(ref this._to, value, "To"); }
        }

        public override IEnumerable<IGrafcetElement> Next
        {
            get { return this.To == null ? Enumerable.Empty<IGrafcetElement>() : new[] { this.To }; }
        }

        public override IEnumerable<IGrafcetElement> Previous
        {
            get { return this.From; }
        }

        public override GrafcetElement CopyValues()
        {
            return (GrafcetElement)Activator.CreateInstance(this.GetType());
        }

        /// <summary>
        /// As in the fork, From is only appended to, so this runs once, on a fresh copy.
        /// </summary>
        public override void CopyLinks(GrafcetElement source, Func<IGrafcetElement, IGrafcetElement> copyOf)
        {
            var junction = (GrafcetJunction)source;
            this.To = copyOf(junction.To);
            foreach (var previous in junction.From)
            {
                this.From.Add(copyOf(previous));
            }
        }

        public override object SaveState()
        {
            return Tuple.Create(this.To, this.From.ToList());
        }

        public override void RestoreState(object state)
        {
            var values = (Tuple<IGrafcetElement, List<IGrafcetElement>>)state;
            this.To = values.Item1;
            Refill(this.From, values.Item2);
        }

        /// <summary>
        /// Makes a list hold the given elements, removing and adding only what differs.
        /// </summary>
        internal static void Refill(ObservableCollection<IGrafcetElement> list, List<IGrafcetElement> elements)
        {
            // Except compares by default equality and yields each element once. ToList fixes the
            // list of removals before the collection changes, because Except reads list lazily.
            // Example: with list A, B, C and elements C, D, A, B is removed, giving A, C, and then
            // D is added, giving A, C, D. Kept elements stay in their places, so the final order
            // can differ from the saved order.
            foreach (var element in list.Except(elements).ToList())
            {
                list.Remove(element);
            }

            foreach (var element in elements.Except(list).ToList())
            {
                list.Add(element);
            }
        }
    }
}
