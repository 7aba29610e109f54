namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// A free POU assigned to an event (a discrete input or a counter threshold).
    /// </summary>
    public class EventPou : Subroutine
    {
    }
}
