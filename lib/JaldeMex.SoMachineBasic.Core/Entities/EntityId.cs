using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// An object of the project model known by an id.
    /// </summary>
    public abstract class EntityId : EntityBase
    {
        protected EntityId()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Gets the id of the object.
        /// </summary>
        public Guid Id { get; protected set; }
    }
}
