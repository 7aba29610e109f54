using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block with a preset (a timer, a counter): the preset is a word, from 0 to 32767.
    /// </summary>
    public class PresetFunctionBlock : FunctionBlock
    {
        /// <summary>
        /// The greatest preset.
        /// </summary>
        public const int MaxPreset = short.MaxValue;

        private int _preset;

        /// <summary>
        /// Gets or sets the preset.
        /// </summary>
        public int Preset
        {
            get { return this._preset; }
            set { this.SetValue(ref this._preset, value, "Preset"); }
        }

        /// <summary>
        /// Gets the parameters shown on the block: the preset.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> ParameterNames
        {
            get { return new[] { "Preset" }; }
        }
    }
}
