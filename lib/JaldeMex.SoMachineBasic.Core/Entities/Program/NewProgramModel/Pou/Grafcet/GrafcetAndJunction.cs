namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// In a Grafcet, an and-junction (parallel branches end: the transition after it needs every step before it).
    /// </summary>
    public class GrafcetAndJunction : GrafcetJunction
    {
        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.AndJunction; }
        }
    }
}
