namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// How the CPU behaves: the state of the application at start, its scan (as fast as it can, or
    /// periodic with a period) and watchdog periods in milliseconds, and whether outputs keep their
    /// value on fallback.
    /// </summary>
    public class CpuBehaviorConfiguration : EntityBase
    {
        private bool _maintainOnFallback;
        private StartingMode _startingMode = StartingMode.StartInPreviousState;
        private bool _isPeriodicScan;
        private int _scanPeriod = 100;
        private int _watchdogPeriod = 250;

        /// <summary>
        /// Gets or sets a value indicating whether outputs keep their value on fallback instead of taking their fallback value.
        /// </summary>
        public bool MaintainOnFallback
        {
            get { return this._maintainOnFallback; }
            set { this.SetValue(ref this._maintainOnFallback, value, "MaintainOnFallback"); }
        }

        /// <summary>Gets or sets the state of the application when the controller starts.</summary>
        public StartingMode StartingMode
        {
            get { return this._startingMode; }
            set { this.SetValue(ref this._startingMode, value, "StartingMode"); }
        }

        /// <summary>Gets or sets a value indicating whether the master task runs periodically.</summary>
        public bool IsPeriodicScan
        {
            get { return this._isPeriodicScan; }
            set { this.SetValue(ref this._isPeriodicScan, value, "IsPeriodicScan"); }
        }

        /// <summary>Gets or sets the period of a periodic scan.</summary>
        public int ScanPeriod
        {
            get { return this._scanPeriod; }
            set { this.SetValue(ref this._scanPeriod, value, "ScanPeriod"); }
        }

        /// <summary>Gets or sets the watchdog period.</summary>
        public int WatchdogPeriod
        {
            get { return this._watchdogPeriod; }
            set { this.SetValue(ref this._watchdogPeriod, value, "WatchdogPeriod"); }
        }
    }
}
