/*
 * Enumerates commissioning item kinds; None is listed first, so it is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning
{
    public enum CommissioningTreeItemType
    {
        None,
        Connection,
        FirmwareUpdate,
        MemoryManagement,
        CheckPlc,
        RtcTime
    }
}
