namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet
{
    /// <summary>
    /// The kinds of the elements of a Grafcet. The files read one kind under several names
    /// (a step as Step and GrafcetNodeStep, a transition as Transition and GrafcetTransition, the
    /// and-fork as AndFork and Convergence, the and-junction as AndJunction and Divergence): they
    /// share one value.
    /// </summary>
    public enum GrafcetElementType
    {
        Step,
        InitialStep,
        Transition,
        AndFork,
        AndJunction,
        OrFork,
        OrJunction,
        FinalStep,
        SubGrafcet,
        End,
        StepJump,
        Actions,
        Macrostep,
        OrForkInternalNode,
        AndForkInternalNode,
        AndJunctionInternalNode,
        GrafcetNodeStep = Step,
        GrafcetTransition = Transition,
        Convergence = AndFork,
        Divergence = AndJunction
    }
}
