using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A discrete input of a device; it may trigger an event that calls a subroutine.
    /// </summary>
    public class DiscretInput : EntityBase
    {
        private string _address = string.Empty;
        private string _subroutineNumber = string.Empty;
        private TriggerEventTypeEnum _deactivation;

        /// <summary>
        /// Gets or sets the address of the input (%I0.n).
        /// </summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        /// <summary>
        /// Gets or sets the subroutine the event calls.
        /// </summary>
        public string SubroutineNumber
        {
            get { return this._subroutineNumber; }
            set { this.SetValue(ref this._subroutineNumber, value, "SubroutineNumber"); }
        }

        /// <summary>
        /// Gets or sets the edge that triggers the event; None when the input triggers none.
        /// </summary>
        public TriggerEventTypeEnum Deactivation
        {
            get { return this._deactivation; }
            set { this.SetValue(ref this._deactivation, value, "Deactivation"); }
        }
    }
}
