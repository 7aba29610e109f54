using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// The Modbus TCP server of the Ethernet port and the remote servers it talks to.
    /// </summary>
    public class ModbusEntity : EntityBase
    {
        private bool _enabled = true;
        private int _unitId = 255;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModbusEntity"/> class.
        /// </summary>
        public ModbusEntity()
        {
            this.RemoteServers = new ObservableCollection<RemoteServerEntity>();
        }

        /// <summary>Gets the remote servers.</summary>
        public ObservableCollection<RemoteServerEntity> RemoteServers { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the server runs.
        /// </summary>
        public bool Enabled
        {
            get { return this._enabled; }
            set { this.SetValue(ref this._enabled, value, "Enabled"); }
        }

        /// <summary>
        /// Gets or sets the unit identifier of the controller.
        /// </summary>
        public int UnitId
        {
            get { return this._unitId; }
            set { this.SetValue(ref this._unitId, value, "UnitId"); }
        }
    }
}
