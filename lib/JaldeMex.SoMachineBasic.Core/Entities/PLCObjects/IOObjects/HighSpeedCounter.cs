using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A high-speed counter of the CPU, a function block of the program (%HSC).
    /// </summary>
    public class HighSpeedCounter : FunctionBlock
    {
        private HscType _type;
        private int _preset;
        private int _timeBase = 1000;

        /// <summary>
        /// Gets or sets the function.
        /// </summary>
        public HscType Type
        {
            get { return this._type; }
            set { this.SetValue(ref this._type, value, "Type"); }
        }

        /// <summary>
        /// Gets or sets the preset value.
        /// </summary>
        public int Preset
        {
            get { return this._preset; }
            set { this.SetValue(ref this._preset, value, "Preset"); }
        }

        /// <summary>
        /// Gets or sets the time base in ms of a frequency meter.
        /// </summary>
        public int TimeBase
        {
            get { return this._timeBase; }
            set { this.SetValue(ref this._timeBase, value, "TimeBase"); }
        }
    
        /// <summary>
        /// Gets the thresholds of the counter, each of which may call an event subroutine.
        /// </summary>
        public ObservableCollection<Threshold> Thresholds { get; } = new ObservableCollection<Threshold>();

        /// <summary>
        /// Gets the parameters shown on the block: the function, the preset and the time base.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> ParameterNames
        {
            get { return new[] { "Type", "Preset", "TimeBase" }; }
        }
    }
}
