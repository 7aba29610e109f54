namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    /// <summary>
    /// What a memory management action works on.
    /// </summary>
    public enum MemoryOptionTypeEnum
    {
        Memories,
        Program,
        Firmware,
        Preserve
    }
}
