namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A digital output: the value it takes on fallback.
    /// </summary>
    public class DigitalOutput : BasePlcObject
    {
        private bool _fallbackValue;

        /// <summary>
        /// Gets or sets the value on fallback.
        /// </summary>
        public bool FallbackValue
        {
            get { return this._fallbackValue; }
            set { this.SetValue(ref this._fallbackValue, value, "FallbackValue"); }
        }
    }
}
