namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// An expansion module on the bus of the controller.
    /// </summary>
    public class ModuleExtensionObject : DeviceObject
    {
    }
}
