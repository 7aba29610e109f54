using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// Controller of the password lock: its presenter compares the entry with the protection.
    /// </summary>
    public class PasswordLockController : BaseController<IPasswordView>
    {
    }
}
