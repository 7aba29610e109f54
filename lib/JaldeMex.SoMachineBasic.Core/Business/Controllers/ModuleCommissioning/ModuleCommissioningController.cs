using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// Controller of the commissioning workspace, on the current project.
    /// </summary>
    public class ModuleCommissioningController : BaseController<IModuleCommissioningView>
    {
        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }
    }
}
