namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// Technical features of a CPU.
    /// </summary>
    public class TechnicalConfiguration : EntityBase
    {
        private bool _internalRtc;
        private int _grafcetBitsMax = 200;

        /// <summary>
        /// Gets or sets a value indicating whether the CPU has an internal real-time clock.
        /// </summary>
        public bool InternalRtc
        {
            get { return this._internalRtc; }
            set { this.SetValue(ref this._internalRtc, value, "InternalRtc"); }
        }

        /// <summary>
        /// Gets or sets the number of Grafcet step bits of the CPU.
        /// </summary>
        public int GrafcetBitsMax
        {
            get { return this._grafcetBitsMax; }
            set { this.SetValue(ref this._grafcetBitsMax, value, "GrafcetBitsMax"); }
        }

        /// <summary>
        /// Gets the outputs the pulse generators share (none until the catalog gives them).
        /// </summary>
        public PtoIoMappingCollection PtoIoMappingCollection { get; } = new PtoIoMappingCollection();
    }
}
