/*
 * Holds the two monitoring flags of the shared application state; changing the sync flag also
 * announces a change of the derived ConnectedAndSync.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// The state the monitoring views read.
    /// </summary>
    public partial class ApplicationContext
    {
        private bool _isSyncWithPlc;
        private bool _areMonitoredValuesInHexadecimal;

        /// <inheritdoc />
        public bool IsSyncWithPlc
        {
            get { return this._isSyncWithPlc; }
            set
            {
                // The guard makes the ConnectedAndSync notice go out only on a real change of the
                // sync flag, not on every assignment of the same value.
                if (this._isSyncWithPlc != value)
                {
                    this.SetValue(ref this._isSyncWithPlc, value, "IsSyncWithPlc");
                    // ConnectedAndSync has no field of its own and is computed from this flag, so
                    // bindings to it learn of the change only through this notice.
                    this.RaisePropertyChanged("ConnectedAndSync");
                }
            }
        }

        /// <inheritdoc />
        public bool AreMonitoredValuesInHexadecimal
        {
            get { return this._areMonitoredValuesInHexadecimal; }
            set { this.SetValue(ref this._areMonitoredValuesInHexadecimal, value, "AreMonitoredValuesInHexadecimal"); }
        }
    }
}
