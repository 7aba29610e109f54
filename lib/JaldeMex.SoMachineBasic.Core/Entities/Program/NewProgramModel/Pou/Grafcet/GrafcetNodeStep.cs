namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A step of a Grafcet: its cell, whether it is active at start, and its POU (its number and actions).
    /// </summary>
    public class GrafcetNodeStep : GrafcetCellElement
    {
        private bool _isInitialStep;

        public GrafcetNodeStep(GrafcetStepPou stepIlLadderPou)
            : base(stepIlLadderPou)
        {
        }

        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.Step; }
        }

        public bool IsInitialStep
        {
            get { return this._isInitialStep; }
            set { this.SetValue(ref this._isInitialStep, value, "IsInitialStep"); }
        }

        /// <summary>
        /// Gets the POU of the step.
        /// </summary>
        public GrafcetStepPou StepIlLadderPou
        {
            get { return this.ElementPou; }
        }

        public override GrafcetElement CopyValues()
        {
            return new GrafcetNodeStep((GrafcetStepPou)this.StepIlLadderPou.Clone()) { Row = this.Row, Column = this.Column, IsInitialStep = this.IsInitialStep };
        }
    }
}
