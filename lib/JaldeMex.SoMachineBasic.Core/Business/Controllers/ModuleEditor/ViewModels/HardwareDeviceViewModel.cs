using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A device of the configuration as the views show it: the device, its kind and its errors.
    /// </summary>
    /// <typeparam name="T">The type of the device.</typeparam>
    public class HardwareDeviceViewModel<T> : INotifyPropertyChanged where T : DeviceObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareDeviceViewModel{T}"/> class.
        /// </summary>
        public HardwareDeviceViewModel(T deviceObject, DeviceType deviceType)
        {
            this.DeviceObject = deviceObject;
            this.DeviceType = deviceType;
            this.Errors = new List<string>();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the device.
        /// </summary>
        public T DeviceObject { get; private set; }

        /// <summary>
        /// Gets the kind of the device.
        /// </summary>
        public DeviceType DeviceType { get; private set; }

        /// <summary>
        /// Gets the reference of the device, empty for no device.
        /// </summary>
        public string Reference
        {
            get { return this.DeviceObject == null ? string.Empty : this.DeviceObject.Reference; }
        }

        /// <summary>
        /// Gets the errors of the device on the configuration.
        /// </summary>
        public List<string> Errors { get; private set; }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
