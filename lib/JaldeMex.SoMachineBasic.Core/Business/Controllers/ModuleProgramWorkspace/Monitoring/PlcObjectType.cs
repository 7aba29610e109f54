namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// The kind of a watched object: a bit variable, an input/output, a bit of a word, a number.
    /// </summary>
    public enum PlcObjectType
    {
        Variable,
        Io,
        BitAccess,
        Real,
        UndeterminedReal
    }
}
