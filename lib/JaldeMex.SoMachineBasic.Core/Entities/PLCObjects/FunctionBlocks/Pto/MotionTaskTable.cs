using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A motion task table of the PTO motion blocks: its steps, each run by a pulse train output.
    /// </summary>
    public class MotionTaskTable : FunctionBlock
    {
        /// <summary>
        /// Gets the steps of the table.
        /// </summary>
        public ObservableCollection<MotionStep> MotionSteps { get; } = new ObservableCollection<MotionStep>();
    }

    /// <summary>
    /// A step of a motion task table: the pulse train output (%PTO0) that runs it.
    /// </summary>
    public class MotionStep : EntityBase
    {
        private string _pto;

        /// <summary>
        /// Gets or sets the address of the pulse train output.
        /// </summary>
        public string Pto
        {
            get { return this._pto; }
            set { this.SetValue(ref this._pto, value, "Pto"); }
        }
    }
}
