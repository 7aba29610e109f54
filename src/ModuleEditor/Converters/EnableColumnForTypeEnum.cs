/*
 * Two-valued choice: PlsAndPwm, the default zero value, or OnlyPls.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public enum EnableColumnForTypeEnum
    {
        PlsAndPwm,
        OnlyPls
    }
}
