namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The technical configuration of the controller.
    /// </summary>
    public class TechnicalConfiguration : EntityBase
    {
        private bool _internalRtc;

        /// <summary>
        /// Gets or sets a value indicating whether the controller has an internal real time clock.
        /// </summary>
        public bool InternalRtc
        {
            get { return this._internalRtc; }
            set { this.SetValue(ref this._internalRtc, value, "InternalRtc"); }
        }
    }
}
