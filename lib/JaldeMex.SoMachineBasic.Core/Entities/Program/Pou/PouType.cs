namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// The kinds of POU a rung belongs to.
    /// </summary>
    public enum PouType
    {
        IlLadder,
        State
    }
}
