using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// What a device keeps of the one it replaces.
    /// </summary>
    [Flags]
    public enum ConversionType
    {
        None = 0,
        Configuration = 1,
        SymbolAndComment = 2
    }
}
