namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// A view of the display module, attached to a display controller.
    /// </summary>
    public interface IDisplayView
    {
    }
}
