using System.Collections;
using System.Collections.Specialized;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The memory a kind of object takes in the application: the number of objects allocated (%M0 to %Mn-1...),
    /// followed as the configuration allocates or frees them.
    /// </summary>
    public class MemoryAllocationEntity : EntityBase
    {
        private readonly ICollection _objects;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryAllocationEntity"/> class over the objects of a kind.
        /// </summary>
        public MemoryAllocationEntity(ICollection objects)
        {
            this._objects = objects;
            var observable = objects as INotifyCollectionChanged;
            if (observable != null)
            {
                observable.CollectionChanged += (s, e) => this.RaisePropertyChanged("ForcedCount");
            }
        }

        /// <summary>
        /// Gets the number of objects allocated.
        /// </summary>
        public int ForcedCount
        {
            get { return this._objects.Count; }
        }
    }
}
