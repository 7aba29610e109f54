using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// Where the cross references are looked for: the program's instructions, the comments, or both.
    /// </summary>
    [Flags]
    public enum SearchOptions
    {
        None = 0,
        Program = 1,
        Comments = 2
    }
}
