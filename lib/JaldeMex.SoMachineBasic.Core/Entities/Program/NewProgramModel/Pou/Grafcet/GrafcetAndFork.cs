namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// In a Grafcet, an and-fork (parallel branches start: the steps it leads to become active together).
    /// </summary>
    public class GrafcetAndFork : GrafcetFork
    {
        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.AndFork; }
        }
    }
}
