using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The CPU of the controller.
    /// </summary>
    public class CpuDeviceObject : ControllerBaseObject
    {
        private int _maxCartridge;

        /// <summary>
        /// Initializes a new instance of the <see cref="CpuDeviceObject"/> class.
        /// </summary>
        public CpuDeviceObject()
        {
            this.PulseTrainOutputs = new ObservableCollection<PulseTrainOutput>();
        }

        /// <summary>Gets the pulse generators.</summary>
        public ObservableCollection<PulseTrainOutput> PulseTrainOutputs { get; }

        /// <summary>
        /// Gets or sets how many cartridges the CPU takes.
        /// </summary>
        public int MaxCartridge
        {
            get { return this._maxCartridge; }
            set { this.SetValue(ref this._maxCartridge, value, "MaxCartridge"); }
        }
    }
}
