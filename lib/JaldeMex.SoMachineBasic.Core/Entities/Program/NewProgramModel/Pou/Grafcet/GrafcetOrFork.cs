namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// In a Grafcet, an or-fork (a choice: the step before it leads to several transitions).
    /// </summary>
    public class GrafcetOrFork : GrafcetFork
    {
        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.OrFork; }
        }
    }
}
