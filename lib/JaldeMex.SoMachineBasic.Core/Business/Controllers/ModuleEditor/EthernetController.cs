using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The configuration of the Ethernet port, of its EtherNet/IP server or of its Modbus TCP server
    /// with the remote servers it talks to.
    /// </summary>
    public class EthernetController : EntityEditController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetController"/> class for the port.
        /// </summary>
        public EthernetController(EthernetEntity ethernetEntity)
            : base(ethernetEntity)
        {
            this.RemoteServers = new ObservableCollection<RemoteServerViewModel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetController"/> class for the Modbus TCP server.
        /// </summary>
        public EthernetController(ModbusEntity modbusEntity)
            : base(modbusEntity)
        {
            this.RemoteServers = new ObservableCollection<RemoteServerViewModel>(modbusEntity.RemoteServers.Select(s => new RemoteServerViewModel(s)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetController"/> class for the EtherNet/IP server.
        /// </summary>
        public EthernetController(EthernetIpEntity ethernetIpEntity)
            : base(ethernetIpEntity)
        {
            this.RemoteServers = new ObservableCollection<RemoteServerViewModel>();
        }

        /// <summary>
        /// Gets the remote servers the form edits.
        /// </summary>
        public ObservableCollection<RemoteServerViewModel> RemoteServers { get; }

        private ModbusEntity Modbus
        {
            get { return this.Entity as ModbusEntity; }
        }

        /// <summary>
        /// Tells whether a remote server can be added: on the Modbus TCP server.
        /// </summary>
        public bool AddRemoteServerCommandCanExecute()
        {
            return this.Modbus != null;
        }

        /// <summary>
        /// Adds a remote server to the form.
        /// </summary>
        public void AddRemoteServerCommandExecute()
        {
            this.RemoteServers.Add(new RemoteServerViewModel(null));
        }

        /// <summary>
        /// Removes a remote server from the form.
        /// </summary>
        public void RemoveRemoteServerCommandExecute(RemoteServerViewModel server)
        {
            this.RemoteServers.Remove(server);
        }

        /// <inheritdoc />
        public override bool CancelCommandCanExecute()
        {
            return base.CancelCommandCanExecute() || (this.Modbus != null && !this.SameServers());
        }

        /// <inheritdoc />
        public override void ApplyCommandExecute()
        {
            base.ApplyCommandExecute();
            if (this.Modbus != null)
            {
                this.Modbus.RemoteServers.Clear();
                foreach (var server in this.RemoteServers)
                {
                    var entity = new RemoteServerEntity();
                    entity.CopyValuesFrom(server);
                    this.Modbus.RemoteServers.Add(entity);
                }
            }
        }

        /// <inheritdoc />
        public override void CancelCommandExecute()
        {
            base.CancelCommandExecute();
            if (this.Modbus != null)
            {
                this.RemoteServers.Clear();
                foreach (var server in this.Modbus.RemoteServers)
                {
                    this.RemoteServers.Add(new RemoteServerViewModel(server));
                }
            }
        }

        /// <summary>
        /// Addresses are IPv4 addresses; a fixed address is not 0.0.0.0; unit identifiers take a byte.
        /// </summary>
        protected override bool IsValid()
        {
            var ethernet = this.Edited as EthernetEntity;
            if (ethernet != null)
            {
                return ethernet.IpMode == IpMode.Dhcp
                       || (IsIpv4(ethernet.IpAddress) && ethernet.IpAddress != "0.0.0.0" && IsIpv4(ethernet.SubnetMask) && IsIpv4(ethernet.Gateway));
            }

            var modbus = this.Edited as ModbusEntity;
            if (modbus != null)
            {
                return IsByte(modbus.UnitId) && this.RemoteServers.All(s => IsIpv4(s.IpAddress) && IsByte(s.UnitId));
            }

            return true;
        }

        private bool SameServers()
        {
            return this.RemoteServers.Count == this.Modbus.RemoteServers.Count
                   && this.RemoteServers.Zip(this.Modbus.RemoteServers, (a, b) => b.HasSameValues(a)).All(same => same);
        }

        private static bool IsIpv4(string address)
        {
            IPAddress parsed;
            return address != null && address.Split('.').Length == 4 && IPAddress.TryParse(address, out parsed);
        }

        private static bool IsByte(int value)
        {
            return value >= 0 && value <= 255;
        }
    }
}
