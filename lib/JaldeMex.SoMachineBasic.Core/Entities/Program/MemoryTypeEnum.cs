namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// How a memory object is laid out: one value, a bitmap, a structure or an array.
    /// </summary>
    public enum MemoryTypeEnum
    {
        Simple,
        Bitmap,
        Struct,
        Array
    }
}
