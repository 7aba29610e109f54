using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A pulse generator of the CPU, with its software limits.
    /// </summary>
    public class PulseTrainOutput : BasePlcObject
    {
        private int _globalIndex;
        private PtoTypeEnum _type;
        private PtoOutputMode _outputMode;
        private bool _swLimitsEnabled;
        private int _softwareLowLimit = -2147483648;
        private int _softwareHighLimit = 2147483647;

        /// <summary>
        /// Gets or sets the position of the generator on the CPU.
        /// </summary>
        public int GlobalIndex
        {
            get { return this._globalIndex; }
            set { this.SetValue(ref this._globalIndex, value, "GlobalIndex"); }
        }

        /// <summary>
        /// Gets or sets the function.
        /// </summary>
        public PtoTypeEnum Type
        {
            get { return this._type; }
            set { this.SetValue(ref this._type, value, "Type"); }
        }

        /// <summary>
        /// Gets or sets how the generator drives its outputs.
        /// </summary>
        public PtoOutputMode OutputMode
        {
            get { return this._outputMode; }
            set { this.SetValue(ref this._outputMode, value, "OutputMode"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the software limits are in force.
        /// </summary>
        public bool SwLimitsEnabled
        {
            get { return this._swLimitsEnabled; }
            set { this.SetValue(ref this._swLimitsEnabled, value, "SwLimitsEnabled"); }
        }

        /// <summary>
        /// Gets or sets the low software limit.
        /// </summary>
        public int SoftwareLowLimit
        {
            get { return this._softwareLowLimit; }
            set { this.SetValue(ref this._softwareLowLimit, value, "SoftwareLowLimit"); }
        }

        /// <summary>
        /// Gets or sets the high software limit.
        /// </summary>
        public int SoftwareHighLimit
        {
            get { return this._softwareHighLimit; }
            set { this.SetValue(ref this._softwareHighLimit, value, "SoftwareHighLimit"); }
        }
    }
}
