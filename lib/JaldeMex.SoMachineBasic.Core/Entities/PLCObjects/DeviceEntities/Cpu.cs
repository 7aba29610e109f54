namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The CPU of the controller, its own device: its catalog reference and its technical features.
    /// </summary>
    public class Cpu : DeviceObject
    {
        private string _reference;
        private TechnicalConfiguration _technicalConfiguration = new TechnicalConfiguration();

        /// <summary>
        /// Gets or sets the catalog reference.
        /// </summary>
        public string Reference
        {
            get { return this._reference; }
            set { this.SetValue(ref this._reference, value, "Reference"); }
        }

        /// <summary>
        /// Gets or sets the technical features of the CPU.
        /// </summary>
        public TechnicalConfiguration TechnicalConfiguration
        {
            get { return this._technicalConfiguration; }
            set { this.SetValue(ref this._technicalConfiguration, value, "TechnicalConfiguration"); }
        }
    }
}
