namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// The kinds of POU (and of POU part) a rung or an editor belongs to.
    /// </summary>
    public enum PouType
    {
        IlLadder,
        State,
        Step,
        Transition,
        Grafcet,
        ILVariableString
    }
}
