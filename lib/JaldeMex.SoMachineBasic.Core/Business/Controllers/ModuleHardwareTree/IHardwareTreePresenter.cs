namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree
{
    /// <summary>
    /// Marks the presenter of the hardware tree, so that the listeners of a selection know it comes from the tree.
    /// </summary>
    public interface IHardwareTreePresenter
    {
    }
}
