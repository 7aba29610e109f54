namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    /// <summary>
    /// An element of the ladder diagram of a rung.
    /// </summary>
    public class LadderEntity : EntityBase
    {
        private ProgramElementTypes _elementType;

        public ProgramElementTypes ElementType
        {
            get { return this._elementType; }
            set { this.SetValue(ref this._elementType, value, "ElementType"); }
        }
    }
}
