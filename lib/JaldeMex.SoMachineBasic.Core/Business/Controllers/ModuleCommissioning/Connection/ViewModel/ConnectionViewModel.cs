using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// The connection modes and the devices of the selected mode.
    /// </summary>
    public class ConnectionViewModel : EntityBase
    {
        private ConnectionModes _selectedConnectionMode = Services.ConnectionModes.Usb;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionViewModel"/> class.
        /// </summary>
        public ConnectionViewModel()
        {
            this.DevicesViewModel = new DevicesViewModel();
            this.ConnectionModes = Enum.GetValues(typeof(Services.ConnectionModes)).Cast<ConnectionModes>().ToList();
        }

        /// <summary>Gets the devices found.</summary>
        public DevicesViewModel DevicesViewModel { get; private set; }

        /// <summary>Gets the connection modes.</summary>
        public IList<ConnectionModes> ConnectionModes { get; private set; }

        /// <summary>Gets or sets the connection mode whose devices are listed.</summary>
        public ConnectionModes SelectedConnectionMode
        {
            get
            {
                return this._selectedConnectionMode;
            }

            set
            {
                this.SetValue(ref this._selectedConnectionMode, value, "SelectedConnectionMode");
                this.RaisePropertyChanged("Devices");
            }
        }

        /// <summary>Gets the devices of the selected connection mode.</summary>
        public IEnumerable Devices
        {
            get
            {
                switch (this._selectedConnectionMode)
                {
                    case Services.ConnectionModes.Ethernet:
                        return this.DevicesViewModel.EthernetDevices;
                    case Services.ConnectionModes.Modem:
                        return this.DevicesViewModel.ModemDevices;
                    default:
                        return this.DevicesViewModel.UsbDevices;
                }
            }
        }
    }
}
