using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A timer (%TM): its preset counts time bases.
    /// </summary>
    public class TimerTM : PresetFunctionBlock
    {
        private TimerTimeBaseEnum _timeBase;

        /// <summary>
        /// Gets or sets the time base: the unit the preset counts.
        /// </summary>
        public TimerTimeBaseEnum TimeBase
        {
            get { return this._timeBase; }
            set { this.SetValue(ref this._timeBase, value, "TimeBase"); }
        }

        /// <summary>
        /// Gets the parameters shown on the block: the time base, then the preset.
        /// </summary>
        protected override IEnumerable<string> ParameterNames
        {
            get { return new[] { "TimeBase" }.Concat(base.ParameterNames); }
        }
    }

    /// <summary>
    /// An up/down counter (%C).
    /// </summary>
    public class Counter : PresetFunctionBlock
    {
    }

    /// <summary>
    /// A fast counter (%FC): a counter of the fast inputs.
    /// </summary>
    public class FastCounter : Counter
    {
    }

    /// <summary>
    /// A step counter (%SC).
    /// </summary>
    public class StepCounter : FunctionBlock
    {
    }

    /// <summary>
    /// A FIFO/LIFO register (%R).
    /// </summary>
    public class Register : FunctionBlock
    {
    }

    /// <summary>
    /// A shift bit register (%SBR).
    /// </summary>
    public class ShiftBitRegister : FunctionBlock
    {
    }

    /// <summary>
    /// A drum controller (%DR): its steps, each the output bits it sets while it is the current step.
    /// </summary>
    public class Drum : FunctionBlock
    {
        private string[] _steps = { string.Empty };

        /// <summary>
        /// Gets or sets the steps: for each, its output bits separated by spaces. An edit sets a new array.
        /// </summary>
        public string[] Steps
        {
            get { return this._steps; }
            set { this.SetValue(ref this._steps, value, "Steps"); }
        }
    }
}
