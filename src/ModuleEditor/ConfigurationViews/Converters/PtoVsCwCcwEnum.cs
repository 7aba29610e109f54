/*
 * Two-valued choice: Pto, the default zero value, or CwCcw.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
    public enum PtoVsCwCcwEnum
    {
        Pto,
        CwCcw
    }
}
