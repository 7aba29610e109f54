namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Technical features of a CPU.
    /// </summary>
    public class TechnicalConfiguration : EntityBase
    {
        private bool _internalRtc;

        /// <summary>
        /// Gets or sets a value indicating whether the CPU has an internal real-time clock.
        /// </summary>
        public bool InternalRtc
        {
            get { return this._internalRtc; }
            set { this.SetValue(ref this._internalRtc, value, "InternalRtc"); }
        }
    }
}
