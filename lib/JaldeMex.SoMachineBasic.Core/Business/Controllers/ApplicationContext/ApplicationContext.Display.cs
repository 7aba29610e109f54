using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// The state of the display application: the worst level of its messages.
    /// </summary>
    public partial interface IApplicationContext
    {
        /// <summary>Gets or sets the worst level of the display's messages.</summary>
        DeviceMessageLevel DisplayStatus { get; set; }

        /// <summary>Occurs when the display's status changes.</summary>
        event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;
    }

    public partial class ApplicationContext
    {
        private DeviceMessageLevel _displayStatus;

        /// <inheritdoc />
        public event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;

        /// <inheritdoc />
        public DeviceMessageLevel DisplayStatus
        {
            get
            {
                return this._displayStatus;
            }

            set
            {
                if (this._displayStatus != value)
                {
                    this.SetValue(ref this._displayStatus, value, "DisplayStatus");
                    var handler = this.DisplayStatusChanged;
                    if (handler != null)
                    {
                        handler(this, new DisplayStatusEventArgs(value));
                    }
                }
            }
        }
    }
}
