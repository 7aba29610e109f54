/*
 * Slot kinds, from Cpu, the default zero value, to Outside.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.HardwareConfigurationViews
{
    public enum SlotType
    {
        Cpu,
        Cartridge1,
        Cartridge2,
        Extension,
        Outside
    }
}
