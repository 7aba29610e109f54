using System;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// A watch list: a named list of object addresses to monitor.
    /// </summary>
    public class WatchListEntity : EntityBase
    {
        private string _name = string.Empty;

        public WatchListEntity()
        {
            this.Id = Guid.NewGuid();
            this.Objects = new ObservableCollection<string>();
        }

        /// <summary>
        /// Gets the id of the watch list.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the name of the watch list.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }

        /// <summary>
        /// Gets the addresses of the watched objects.
        /// </summary>
        public ObservableCollection<string> Objects { get; private set; }
    }
}
