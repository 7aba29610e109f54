/*
 * Enumerates property item kinds, from user to application protection; None is first, so it is the
 * default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public enum PropertiesTreeItemType
    {
        None,
        UserInformations,
        CompanyInformations,
        ProjectInformations,
        ProjectProtection,
        ApplicationProtection
    }
}
