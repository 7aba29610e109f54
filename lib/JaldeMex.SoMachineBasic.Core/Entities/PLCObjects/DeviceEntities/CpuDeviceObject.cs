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
        private TechnicalConfiguration _technicalConfiguration = new TechnicalConfiguration();

        /// <summary>
        /// Initializes a new instance of the <see cref="CpuDeviceObject"/> class.
        /// </summary>
        public CpuDeviceObject()
        {
            this.PulseTrainOutputs = new ObservableCollection<PulseTrainOutput>();
        }

        /// <summary>Gets the high-speed counters.</summary>
        /// <summary>Gets the pulse generators.</summary>
        public ObservableCollection<PulseTrainOutput> PulseTrainOutputs { get; }

        /// <summary>
        /// Gets or sets how many cartridges the CPU takes.
        /// </summary>
        /// <summary>
        /// Gets or sets the technical features of the CPU.
        /// </summary>
        public TechnicalConfiguration TechnicalConfiguration
        {
            get { return this._technicalConfiguration; }
            set { this.SetValue(ref this._technicalConfiguration, value, "TechnicalConfiguration"); }
        }

        public int MaxCartridge
        {
            get { return this._maxCartridge; }
            set { this.SetValue(ref this._maxCartridge, value, "MaxCartridge"); }
        }
    }
}
