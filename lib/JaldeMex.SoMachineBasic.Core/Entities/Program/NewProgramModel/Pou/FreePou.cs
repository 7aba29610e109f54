namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// A free POU: a subroutine that no task calls by itself.
    /// </summary>
    public class FreePou : Subroutine
    {
    }
}
