namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// A transition of a Grafcet: its cell and its POU (the condition rungs).
    /// </summary>
    public class GrafcetTransition : GrafcetCellElement
    {
        public GrafcetTransition(GrafcetStepPou transitionPou)
            : base(transitionPou)
        {
        }

        public override GrafcetElementType ElementType
        {
            get { return GrafcetElementType.Transition; }
        }

        /// <summary>
        /// Gets the POU of the transition.
        /// </summary>
        public GrafcetStepPou TransitionPou
        {
            get { return this.ElementPou; }
        }

        public override GrafcetElement CopyValues()
        {
            return new GrafcetTransition((GrafcetStepPou)this.TransitionPou.Clone()) { Row = this.Row, Column = this.Column };
        }
    }
}
