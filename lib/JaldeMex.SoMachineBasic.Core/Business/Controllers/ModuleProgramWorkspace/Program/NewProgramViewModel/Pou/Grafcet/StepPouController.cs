using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// Controller of a step of a Grafcet POU: its rungs, and the Grafcet it belongs to.
    /// </summary>
    public class StepPouController : IlLadderController
    {
        public StepPouController(GrafcetStepPou pou, GrafcetController grafcetController)
            : base(pou)
        {
            this.GrafcetController = grafcetController;
        }

        /// <summary>
        /// Gets the controller of the Grafcet POU.
        /// </summary>
        public GrafcetController GrafcetController { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this element is a transition.
        /// </summary>
        public bool IsTransitionPou
        {
            get { return ((GrafcetStepPou)this.Pou).IsTransition; }
        }
    }
}
