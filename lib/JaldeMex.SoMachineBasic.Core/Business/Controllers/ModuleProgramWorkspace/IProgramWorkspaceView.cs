using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The view of the program workspace; it reports what the program refuses.
    /// </summary>
    public interface IProgramWorkspaceView : ICommonView
    {
    }
}
