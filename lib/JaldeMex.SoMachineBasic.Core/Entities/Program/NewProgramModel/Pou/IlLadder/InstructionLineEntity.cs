namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    /// <summary>
    /// A line of the instruction list of a rung.
    /// </summary>
    public class InstructionLineEntity : EntityBase
    {
        private string _instructionLine = string.Empty;

        public string InstructionLine
        {
            get { return this._instructionLine; }
            set { this.SetValue(ref this._instructionLine, value, "InstructionLine"); }
        }
    }
}
