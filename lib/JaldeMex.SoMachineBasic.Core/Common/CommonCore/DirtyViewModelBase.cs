using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// A view model that tells its changes and keeps whether it changed.
    /// </summary>
    public abstract class DirtyViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether a property changed.
        /// </summary>
        public bool IsDirty { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            this.IsDirty = true;
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
