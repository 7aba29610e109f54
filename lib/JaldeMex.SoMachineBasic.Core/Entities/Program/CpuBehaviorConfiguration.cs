namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// How the CPU behaves: whether outputs keep their value on fallback.
    /// </summary>
    public class CpuBehaviorConfiguration : EntityBase
    {
        private bool _maintainOnFallback;

        /// <summary>
        /// Gets or sets a value indicating whether outputs keep their value on fallback instead of taking their fallback value.
        /// </summary>
        public bool MaintainOnFallback
        {
            get { return this._maintainOnFallback; }
            set { this.SetValue(ref this._maintainOnFallback, value, "MaintainOnFallback"); }
        }
    }
}
