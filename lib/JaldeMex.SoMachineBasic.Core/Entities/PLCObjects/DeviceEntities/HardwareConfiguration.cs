using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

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
    /// The controller of the configuration: its CPU, its cartridges and its expansion modules.
    /// </summary>
    public class Plc : EntityBase, IPhysicalResource
    {
        private CpuDeviceObject _cpu;
        private CartridgeObject _cartridge1;
        private CartridgeObject _cartridge2;

        /// <summary>
        /// Initializes a new instance of the <see cref="Plc"/> class.
        /// </summary>
        public Plc()
        {
            this.SerialLineConfiguration = new SerialLineConfiguration();
            this._cpu = new CpuDeviceObject();
            this.Extensions = new ObservableCollection<DeviceObject>();
        }

        /// <summary>
        /// Gets the configuration of the serial line.
        /// </summary>
        public SerialLineConfiguration SerialLineConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets the CPU.
        /// </summary>
        public CpuDeviceObject Cpu
        {
            get { return this._cpu; }
            set { this.SetValue(ref this._cpu, value, "Cpu"); }
        }

        /// <summary>
        /// Gets or sets the cartridge of the first slot, null when empty.
        /// </summary>
        public CartridgeObject Cartridge1
        {
            get { return this._cartridge1; }
            set { this.SetValue(ref this._cartridge1, value, "Cartridge1"); }
        }

        /// <summary>
        /// Gets or sets the cartridge of the second slot, null when empty.
        /// </summary>
        public CartridgeObject Cartridge2
        {
            get { return this._cartridge2; }
            set { this.SetValue(ref this._cartridge2, value, "Cartridge2"); }
        }

        /// <summary>
        /// Gets the expansion modules, in bus order.
        /// </summary>
        public ObservableCollection<DeviceObject> Extensions { get; private set; }
    }

    /// <summary>
    /// The configuration of a serial line.
    /// </summary>
    public class SerialLineConfiguration : SerialLineEntity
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
