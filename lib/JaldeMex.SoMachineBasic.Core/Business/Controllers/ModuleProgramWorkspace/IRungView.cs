using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The view of a rung (its ladder and its instruction list), attached to its <see cref="RungController"/>:
    /// it draws the ladder's links and gives the IL lines its elements show.
    /// </summary>
    public interface IRungView : ICommonView
    {
    }
}
