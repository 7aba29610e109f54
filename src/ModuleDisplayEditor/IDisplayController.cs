namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// A controller of the display module: the sender of the display events.
    /// </summary>
    public interface IDisplayController
    {
    }
}
