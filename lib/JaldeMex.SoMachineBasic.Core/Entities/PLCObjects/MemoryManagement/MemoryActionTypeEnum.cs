namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    /// <summary>
    /// What a memory management action does.
    /// </summary>
    public enum MemoryActionTypeEnum
    {
        Backup,
        Restore,
        Convert,
        Update
    }
}
