using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros
{
    /// <summary>
    /// Kinds of macros found in an older project that can be converted.
    /// </summary>
    [Flags]
    public enum MacroConversionFlag
    {
        None = 0
    }
}
