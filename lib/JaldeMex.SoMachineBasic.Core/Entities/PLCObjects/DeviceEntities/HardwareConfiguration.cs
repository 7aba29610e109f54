using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The hardware configuration of a project: its controller.
    /// </summary>
    public class HardwareConfiguration : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareConfiguration"/> class.
        /// </summary>
        public HardwareConfiguration()
        {
            this.Plc = new Plc();
        }

        /// <summary>
        /// Gets the controller.
        /// </summary>
        public Plc Plc { get; private set; }
    }

    /// <summary>
    /// The controller of the configuration.
    /// </summary>
    public class Plc : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Plc"/> class.
        /// </summary>
        public Plc()
        {
            this.SerialLineConfiguration = new SerialLineConfiguration();
            this.Cpu = new Cpu();
            this.Extensions = new ObservableCollection<DeviceObject>();
        }

        /// <summary>
        /// Gets the CPU, the controller's own device.
        /// </summary>
        public Cpu Cpu { get; private set; }

        /// <summary>
        /// Gets the extension modules.
        /// </summary>
        public ObservableCollection<DeviceObject> Extensions { get; private set; }

        /// <summary>
        /// Gets the configuration of the serial line.
        /// </summary>
        public SerialLineConfiguration SerialLineConfiguration { get; private set; }
    }

    /// <summary>
    /// The configuration of a serial line.
    /// </summary>
    public class SerialLineConfiguration : EntityBase
    {
        private string _modemReference;

        /// <summary>
        /// Gets or sets the reference of the modem on the line, empty when none.
        /// </summary>
        public string ModemReference
        {
            get { return this._modemReference; }
            set { this.SetValue(ref this._modemReference, value, "ModemReference"); }
        }
    }
}
