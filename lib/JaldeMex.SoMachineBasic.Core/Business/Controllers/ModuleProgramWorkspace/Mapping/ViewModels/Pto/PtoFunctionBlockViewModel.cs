using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// A row of a PTO motion block grid: its axis is valid when it is a pulse train output of the
    /// project's CPU configured for the motion blocks.
    /// </summary>
    public class PtoFunctionBlockViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a PTO motion block of the project.
        /// </summary>
        public PtoFunctionBlockViewModel(PtoFunctionBlock source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets the fault of the edited axis (the key of its PtoErrorId... text), or null.
        /// </summary>
        public override string Error
        {
            get
            {
                var cpu = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
                return ((PtoFunctionBlock)this.BaseObject).GetError(cpu == null ? Enumerable.Empty<PulseTrainOutput>() : cpu.PulseTrainOutputs);
            }
        }
    }
}
