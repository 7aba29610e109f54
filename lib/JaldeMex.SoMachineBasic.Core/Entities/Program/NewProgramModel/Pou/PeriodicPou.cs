namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// A free POU assigned to the periodic (fast) task.
    /// </summary>
    public class PeriodicPou : Subroutine
    {
    }
}
