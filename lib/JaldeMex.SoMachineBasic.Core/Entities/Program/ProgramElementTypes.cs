namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The kinds of ladder elements.
    /// </summary>
    public enum ProgramElementTypes
    {
        InputContactRange,
        OutputCoil,
        SetCoil
    }
}
