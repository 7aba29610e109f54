using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com
{
    /// <summary>
    /// A row of a communication block grid (read, write, write/read variables): its values are valid
    /// within their ranges on a link the project's controller has.
    /// </summary>
    public class ComFunctionBlockViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a communication block of the project.
        /// </summary>
        public ComFunctionBlockViewModel(ComFunctionBlock source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets the fault of the edited values, or null.
        /// </summary>
        public override string Error
        {
            get { return ((ComFunctionBlock)this.BaseObject).GetError(SerialLines, HasEthernet); }
        }

        /// <summary>
        /// Gets the serial lines of the project's controller: the CPU's, and one more for each controller
        /// (CPU or cartridge) with an additional serial line.
        /// </summary>
        protected static int SerialLines
        {
            get { return 1 + Controllers.Count(c => c.AdditionalSerialLineConfiguration != null); }
        }

        private static bool HasEthernet
        {
            get { return Controllers.Any(c => c.EthernetConfiguration != null); }
        }

        private static ControllerBaseObject[] Controllers
        {
            get
            {
                var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
                return new ControllerBaseObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Where(c => c != null).ToArray();
            }
        }
    }
}
