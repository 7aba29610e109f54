/*
 * Holds one threshold of a high-speed counter: its index, the subroutine its event calls and the
 * edge that triggers it, each stored through SetValue under the property's name.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A threshold of a high speed counter; it may trigger an event that calls a subroutine.
    /// </summary>
    public class Threshold : EntityBase
    {
        private int _index;
        /// <summary>
        /// Starts as an empty string rather than null, so the subroutine name is not null before it
        /// is first set.
        /// </summary>
        private string _subroutineNumber = string.Empty;
        /// <summary>
        /// Defaults to None, the enum's first member, so a new threshold triggers no event.
        /// </summary>
        private TriggerEventTypeEnum _thresholdType;

        public int Index
        {
            get { return this._index; }
            set { this.SetValue(ref this._index, value, "Index"); }
        }

        public string SubroutineNumber
        {
            get { return this._subroutineNumber; }
            set { this.SetValue(ref this._subroutineNumber, value, "SubroutineNumber"); }
        }

        public TriggerEventTypeEnum ThresholdType
        {
            get { return this._thresholdType; }
            set { this.SetValue(ref this._thresholdType, value, "ThresholdType"); }
        }
    }
}
