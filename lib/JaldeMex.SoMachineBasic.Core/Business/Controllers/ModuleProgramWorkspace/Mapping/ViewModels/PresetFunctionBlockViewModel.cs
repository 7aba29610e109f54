using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the timer, counter or fast counter grid: its preset must lie from 0 to 32767.
    /// </summary>
    public class PresetFunctionBlockViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a timer, counter or fast counter of the project.
        /// </summary>
        public PresetFunctionBlockViewModel(PresetFunctionBlock source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets or sets the preset.
        /// </summary>
        public int Preset
        {
            get { return ((PresetFunctionBlock)this.BaseObject).Preset; }
            set { ((PresetFunctionBlock)this.BaseObject).Preset = value; }
        }

        /// <summary>
        /// Gets the fault of the preset, or null.
        /// </summary>
        public override string Error
        {
            get
            {
                if (this.Preset < 0 || this.Preset > PresetFunctionBlock.MaxPreset)
                {
                    return string.Format(CultureInfo.InvariantCulture, "Preset: 0 - {0}", PresetFunctionBlock.MaxPreset);
                }

                return null;
            }
        }
    }
}
