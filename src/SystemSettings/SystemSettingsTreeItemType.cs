/*
 * System settings item kinds; None is first, so it is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public enum SystemSettingsTreeItemType
    {
        None,
        General,
        LadderEditor,
        Configuration,
        Activation,
    }
}
