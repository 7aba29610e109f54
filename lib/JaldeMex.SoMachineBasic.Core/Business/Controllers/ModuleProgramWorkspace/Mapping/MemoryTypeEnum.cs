namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// How a memory object is laid out (one value, a bitmap, a structure or an array), and how the
    /// memory and constant words grids show their objects: as words, double words or reals.
    /// </summary>
    public enum MemoryTypeEnum
    {
        Simple,
        Bitmap,
        Struct,
        Array,
        Word,
        Double,
        Real,

        // The constant objects view names the representations so.
        WORD = Word,
        DWORD = Double,
        REAL = Real
    }
}
