using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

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

        /// <summary>
        /// Gets the faults of the steps (the rules of <see cref="MotionStep.GetError"/>), by step: "Step n: fault".
        /// </summary>
        /// <param name="ptos">the pulse train outputs of the CPU</param>
        public IList<string> Validate(IEnumerable<PulseTrainOutput> ptos)
        {
            var list = ptos.ToList();
            return this.MotionSteps.Select((s, i) => new { Index = i, Error = s.GetError(i, list) })
                .Where(e => e.Error != null).Select(e => string.Format(System.Globalization.CultureInfo.InvariantCulture, "Step {0}: {1}", e.Index, e.Error)).ToList();
        }
    }

    /// <summary>
    /// A step of a motion task table: the pulse train output (%PTO0) that runs it, the kind of move,
    /// its position, velocity, acceleration and deceleration, and what starts the next step.
    /// </summary>
    public class MotionStep : EntityBase
    {
        private string _pto;
        private MotionStepTypeEnum _type;
        private int _position;
        private int _velocity;
        private int _acceleration;
        private int _deceleration;
        private MotionStepNextEnum _next;
        private int _delay;

        /// <summary>Gets or sets the address of the pulse train output.</summary>
        public string Pto
        {
            get { return this._pto; }
            set { this.SetValue(ref this._pto, value, "Pto"); }
        }

        /// <summary>Gets or sets the kind of the step (the move, set position or halt), the step grid's "Step" column.</summary>
        public MotionStepTypeEnum Step
        {
            get { return this._type; }
            set { this.SetValue(ref this._type, value, "Step"); }
        }

        /// <summary>Gets or sets the target position (absolute move, set position) or distance (relative move), in pulses.</summary>
        public int Position
        {
            get { return this._position; }
            set { this.SetValue(ref this._position, value, "Position"); }
        }

        /// <summary>Gets or sets the target velocity, in pulses per second.</summary>
        public int Velocity
        {
            get { return this._velocity; }
            set { this.SetValue(ref this._velocity, value, "Velocity"); }
        }

        /// <summary>Gets or sets the acceleration, in pulses per second squared.</summary>
        public int Acceleration
        {
            get { return this._acceleration; }
            set { this.SetValue(ref this._acceleration, value, "Acceleration"); }
        }

        /// <summary>Gets or sets the deceleration, in pulses per second squared.</summary>
        public int Deceleration
        {
            get { return this._deceleration; }
            set { this.SetValue(ref this._deceleration, value, "Deceleration"); }
        }

        /// <summary>Gets or sets what starts the next step.</summary>
        public MotionStepNextEnum Next
        {
            get { return this._next; }
            set { this.SetValue(ref this._next, value, "Next"); }
        }

        /// <summary>Gets or sets the delay, in ms, after which the next step starts (Next = Delay).</summary>
        public int Delay
        {
            get { return this._delay; }
            set { this.SetValue(ref this._delay, value, "Delay"); }
        }

        /// <summary>
        /// Tells whether the step moves the axis (absolute, relative and velocity moves).
        /// </summary>
        public bool IsMove
        {
            get { return this.Step == MotionStepTypeEnum.MoveAbsolute || this.Step == MotionStepTypeEnum.MoveRelative || this.Step == MotionStepTypeEnum.MoveVelocity; }
        }

        /// <summary>
        /// Gets the fault of the step at an index of its table, or null: the step has a kind and names
        /// a pulse train output of the CPU configured for the motion blocks; a move has a velocity, an
        /// acceleration and a deceleration above 0; an absolute position or a set position lies within
        /// the output's software limits when they are enabled; a halt follows a step; the first step
        /// blends with no previous one; a delay is above 0.
        /// </summary>
        public string GetError(int index, IList<PulseTrainOutput> ptos)
        {
            var pto = ptos.FirstOrDefault(p => string.Equals(p.Address, this.Pto, System.StringComparison.OrdinalIgnoreCase));
            if (this.Step == MotionStepTypeEnum.None || (this.Step == MotionStepTypeEnum.Halt && index == 0))
            {
                return "PtoErrorIdInvalidStepMotionTask";
            }

            if (pto == null || pto.Type != PtoTypeEnum.PtoMb)
            {
                return "PtoErrorIdInvalidStepMotionTask";
            }

            if ((this.Next == MotionStepNextEnum.BlendingPrevious && index == 0) || (this.Next == MotionStepNextEnum.Delay && this.Delay <= 0))
            {
                return "PtoErrorIdInvalidTransitionMotionTask";
            }

            if (this.IsMove && this.Velocity <= 0)
            {
                return "PtoErrorIdInvalidVelocityValue";
            }

            if (this.IsMove && this.Acceleration <= 0)
            {
                return "PtoErrorIdInvalidAccelerationValue";
            }

            if ((this.IsMove || this.Step == MotionStepTypeEnum.Halt) && this.Deceleration <= 0)
            {
                return "PtoErrorIdInvalidDecelerationValue";
            }

            var absolute = this.Step == MotionStepTypeEnum.MoveAbsolute || this.Step == MotionStepTypeEnum.SetPosition;
            if (absolute && pto.SwLimitsEnabled && this.Position < pto.SoftwareLowLimit)
            {
                return "PtoErrorIdSwPositionLimitN";
            }

            if (absolute && pto.SwLimitsEnabled && this.Position > pto.SoftwareHighLimit)
            {
                return "PtoErrorIdSwPositionLimitP";
            }

            return null;
        }
    }
}
