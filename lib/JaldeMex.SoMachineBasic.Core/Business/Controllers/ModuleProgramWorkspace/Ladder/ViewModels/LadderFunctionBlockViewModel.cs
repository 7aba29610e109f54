using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A function block of a rung; its operand is the instance (%TM0, %C1...).
    /// </summary>
    public class LadderFunctionBlockViewModel : DeviceBasedLadderElementViewModel
    {
        public LadderFunctionBlockViewModel(LadderEntity entity, RungController parentRung)
            : base(entity, parentRung)
        {
        }
    }
}
