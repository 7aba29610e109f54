using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A contact or a coil of a rung.
    /// </summary>
    public class LadderContactOrCoilViewModel : DeviceBasedLadderElementViewModel
    {
        public LadderContactOrCoilViewModel(LadderEntity entity, RungController parentRung)
            : base(entity, parentRung)
        {
        }
    }
}
