using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A step (or, with IsTransition, a transition) of a Grafcet POU: its number and its rungs.
    /// </summary>
    public class GrafcetStepPou : IlLadderPou
    {
        private int _stepNumber;

        /// <summary>
        /// Gets or sets the number of the step.
        /// </summary>
        public int StepNumber
        {
            get { return this._stepNumber; }
            set { this.SetValue(ref this._stepNumber, value, "StepNumber"); }
        }

        protected override void CopyTo(ProgramOrganizationUnits copy)
        {
            base.CopyTo(copy);
            ((GrafcetStepPou)copy).StepNumber = this.StepNumber;
            ((GrafcetStepPou)copy).IsTransition = this.IsTransition;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this element is a transition.
        /// </summary>
        public bool IsTransition { get; set; }
    }
}
