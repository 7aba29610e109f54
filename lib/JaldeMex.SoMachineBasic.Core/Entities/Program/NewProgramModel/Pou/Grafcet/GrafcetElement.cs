using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// Base of the elements of a Grafcet: the id, and the copy and the saved state of the element's
    /// values and links (for copies of the Grafcet and for undo).
    /// </summary>
    public abstract class GrafcetElement : EntityBase, IGrafcetElement
    {
        protected GrafcetElement()
        {
            this.Id = Guid.NewGuid();
        }

        public Guid Id { get; private set; }

        public abstract GrafcetElementType ElementType { get; }

        /// <summary>
        /// Gets the elements this element leads to.
        /// </summary>
        public abstract IEnumerable<IGrafcetElement> Next { get; }

        /// <summary>
        /// Gets the elements that lead to this element.
        /// </summary>
        public abstract IEnumerable<IGrafcetElement> Previous { get; }

        /// <summary>
        /// Copies the element's own values (not its links) with a new id.
        /// </summary>
        public abstract GrafcetElement CopyValues();

        /// <summary>
        /// Links this copy as the source is linked, through the copies of the source's neighbours.
        /// </summary>
        public abstract void CopyLinks(GrafcetElement source, Func<IGrafcetElement, IGrafcetElement> copyOf);

        /// <summary>
        /// Gets the element's values and links.
        /// </summary>
        public abstract object SaveState();

        /// <summary>
        /// Sets the element's values and links back to a saved state.
        /// </summary>
        public abstract void RestoreState(object state);
    }
}
