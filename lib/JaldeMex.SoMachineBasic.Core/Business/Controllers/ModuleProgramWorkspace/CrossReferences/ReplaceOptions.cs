namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// What a replacement changes: every result found, or the selected ones.
    /// </summary>
    public enum ReplaceOptions
    {
        All,
        Selected
    }
}
