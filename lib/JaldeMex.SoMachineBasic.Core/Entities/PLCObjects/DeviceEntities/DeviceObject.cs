using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A device of the configuration, known by its catalog reference.
    /// </summary>
    public abstract class DeviceObject : EntityBase
    {
        private string _reference;
        private string _name;
        private TechnicalConfiguration _technicalConfiguration = new TechnicalConfiguration();

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceObject"/> class.
        /// </summary>
        protected DeviceObject()
        {
            this.DigitalInputs = new ObservableCollection<DiscretInput>();
            this.DigitalOutputs = new ObservableCollection<DigitalOutput>();
            this.AnalogInputs = new ObservableCollection<AnalogIo>();
            this.AnalogOutputs = new ObservableCollection<AnalogIo>();
            this.HighSpeedCounters = new ObservableCollection<HighSpeedCounter>();
            this.PulseTrainOutputs = new ObservableCollection<PulseTrainOutput>();
        }

        /// <summary>
        /// Gets or sets the technical features of the device.
        /// </summary>
        public TechnicalConfiguration TechnicalConfiguration
        {
            get { return this._technicalConfiguration; }
            set { this.SetValue(ref this._technicalConfiguration, value, "TechnicalConfiguration"); }
        }

        /// <summary>Gets the digital inputs.</summary>
        public ObservableCollection<DiscretInput> DigitalInputs { get; }

        /// <summary>Gets the digital outputs.</summary>
        public ObservableCollection<DigitalOutput> DigitalOutputs { get; }

        /// <summary>Gets the analog inputs.</summary>
        public ObservableCollection<AnalogIo> AnalogInputs { get; }

        /// <summary>Gets the analog outputs.</summary>
        public ObservableCollection<AnalogIo> AnalogOutputs { get; }

        /// <summary>
        /// Gets the high-speed counters of the device.
        /// </summary>
        public ObservableCollection<HighSpeedCounter> HighSpeedCounters { get; }

        /// <summary>Gets the pulse generators (the CPU's; the hardware configuration gives no other device any).</summary>
        public ObservableCollection<PulseTrainOutput> PulseTrainOutputs { get; }

        /// <summary>
        /// Makes the device's I/O objects keep their symbols and comments in the project's store, as the
        /// program's objects do: one symbol for an address, whether the symbol list or an I/O grid gave it.
        /// </summary>
        internal void AttachSymbolStore(ObservableCollection<Program.SymbolEntity> store)
        {
            foreach (var objects in new System.Collections.IList[] { this.DigitalInputs, this.DigitalOutputs, this.AnalogInputs, this.AnalogOutputs, this.HighSpeedCounters, this.PulseTrainOutputs })
            {
                BasePlcObject.AttachAll(objects, store);
            }
        }

        /// <summary>
        /// Gets or sets the catalog reference.
        /// </summary>
        public string Reference
        {
            get { return this._reference; }
            set { this.SetValue(ref this._reference, value, "Reference"); }
        }

        /// <summary>
        /// Gets or sets the name given by the user.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }
    }
}
