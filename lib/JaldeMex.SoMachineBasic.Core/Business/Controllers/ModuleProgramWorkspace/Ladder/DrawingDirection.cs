namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The direction of a link drawn from a cell to its neighbour.
    /// </summary>
    public enum DrawingDirection
    {
        None,
        Up,
        Down,
        Left,
        Right
    }
}
