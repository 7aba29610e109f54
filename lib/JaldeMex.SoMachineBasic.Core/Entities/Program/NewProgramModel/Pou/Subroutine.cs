using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// A POU called as a subroutine (SR number): free, periodic (fast task) or event POU.
    /// </summary>
    public abstract class Subroutine : IlLadderPou
    {
        private int _number;

        /// <summary>
        /// Gets or sets the subroutine number.
        /// </summary>
        public int Number
        {
            get { return this._number; }
            set { this.SetValue(ref this._number, value, "Number"); }
        }

        protected override void CopyTo(ProgramOrganizationUnits copy)
        {
            base.CopyTo(copy);
            ((Subroutine)copy).Number = this.Number;
        }

        /// <summary>
        /// Gets the name the linked objects (events, fast task) use for this subroutine: its name, or SRn.
        /// </summary>
        public string LinkName
        {
            get { return string.IsNullOrEmpty(this.Name) ? "SR" + this.Number : this.Name; }
        }
    }
}
