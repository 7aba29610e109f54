using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A digital input: its filter, latch and run/stop settings.
    /// </summary>
    public class DiscretInput : BasePlcObject
    {
        private int _filter;
        private bool _latch;
        private bool _runStop;
        private string _subroutineNumber = string.Empty;
        private TriggerEventTypeEnum _deactivation;

        /// <summary>
        /// Gets or sets the filter time in ms.
        /// </summary>
        public int Filter
        {
            get { return this._filter; }
            set { this.SetValue(ref this._filter, value, "Filter"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the input is latched.
        /// </summary>
        public bool Latch
        {
            get { return this._latch; }
            set { this.SetValue(ref this._latch, value, "Latch"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the input runs and stops the controller.
        /// </summary>
        public bool RunStop
        {
            get { return this._runStop; }
            set { this.SetValue(ref this._runStop, value, "RunStop"); }
        }
    
        /// <summary>
        /// Gets or sets the name of the subroutine the input calls as an event, empty when none.
        /// </summary>
        public string SubroutineNumber
        {
            get { return this._subroutineNumber; }
            set { this.SetValue(ref this._subroutineNumber, value, "SubroutineNumber"); }
        }

        /// <summary>
        /// Gets or sets the edge of the input that triggers the event.
        /// </summary>
        public TriggerEventTypeEnum Deactivation
        {
            get { return this._deactivation; }
            set { this.SetValue(ref this._deactivation, value, "Deactivation"); }
        }
    }
}
