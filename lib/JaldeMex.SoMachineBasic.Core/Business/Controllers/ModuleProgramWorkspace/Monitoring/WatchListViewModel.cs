using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// A watch list in the monitoring workspace: its objects, added and removed with the list.
    /// </summary>
    public class WatchListViewModel
    {
        public WatchListViewModel(WatchListEntity entity)
        {
            this.Entity = entity;
            this.WatchedObjects = new ObservableCollection<WatchListItemViewModel>(entity.Objects.Select(o => new WatchListItemViewModel(o)));
        }

        /// <summary>
        /// Gets the watch list.
        /// </summary>
        public WatchListEntity Entity { get; private set; }

        /// <summary>Gets the watched objects.</summary>
        public ObservableCollection<WatchListItemViewModel> WatchedObjects { get; private set; }

        /// <summary>
        /// Adds an object by its address at an index (at the end for -1); false when the text is no
        /// address or the object is listed already.
        /// </summary>
        public bool AddObject(string expression, int index = -1)
        {
            var address = PlcAddress.Parse(expression);
            if (address == null || this.Entity.Objects.Contains(address.ToString()))
            {
                return false;
            }

            index = index < 0 ? this.WatchedObjects.Count : index;
            this.Entity.Objects.Insert(index, address.ToString());
            this.WatchedObjects.Insert(index, new WatchListItemViewModel(address.ToString()));
            return true;
        }

        /// <summary>Removes objects from the list.</summary>
        public void RemoveObjects(IEnumerable<WatchListItemViewModel> items)
        {
            foreach (var item in items.ToList())
            {
                this.Entity.Objects.Remove(item.Expression);
                this.WatchedObjects.Remove(item);
            }
        }
    }
}
