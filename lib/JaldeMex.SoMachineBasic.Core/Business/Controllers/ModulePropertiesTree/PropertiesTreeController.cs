using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModulePropertiesTree
{
    /// <summary>
    /// Controller of the tree of property pages: its presenter builds the pages and publishes the selection.
    /// </summary>
    public class PropertiesTreeController : BaseController<ICommonView>
    {
    }
}
