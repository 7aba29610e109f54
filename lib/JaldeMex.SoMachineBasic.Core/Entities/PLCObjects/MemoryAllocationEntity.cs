using System.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The memory the application gives a kind of objects in the controller: a place for each object
    /// of the configuration (which allocates the objects the rungs use, and more when asked).
    /// </summary>
    public class MemoryAllocationEntity
    {
        private readonly ICollection _objects;

        public MemoryAllocationEntity(ICollection objects)
        {
            this._objects = objects;
        }

        /// <summary>Gets the number of objects allocated: the controller holds the objects 0 to ForcedCount - 1.</summary>
        public int ForcedCount
        {
            get { return this._objects.Count; }
        }
    }
}
