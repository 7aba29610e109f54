using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioningTree
{
    /// <summary>
    /// Controller of the commissioning tree.
    /// </summary>
    public class ModuleCommissioningTreeController : BaseController<ICommonView>
    {
    }
}
