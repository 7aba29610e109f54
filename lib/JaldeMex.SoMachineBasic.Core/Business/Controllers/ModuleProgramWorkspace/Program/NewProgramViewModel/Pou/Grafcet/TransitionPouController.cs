using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// Controller of a transition of a Grafcet POU: its condition rungs.
    /// </summary>
    public class TransitionPouController : StepPouController
    {
        public TransitionPouController(GrafcetStepPou pou, GrafcetController grafcetController)
            : base(pou, grafcetController)
        {
        }
    }
}
