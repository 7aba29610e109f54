namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// In a Grafcet, an or-junction (choices meet: several transitions lead to the step after it).
    /// </summary>
    public class GrafcetOrJunction : GrafcetJunction
    {
        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.OrJunction; }
        }
    }
}
