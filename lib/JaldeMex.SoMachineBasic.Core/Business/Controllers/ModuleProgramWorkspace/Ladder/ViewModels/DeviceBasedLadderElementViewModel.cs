using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// An element of a rung that works on an object of the controller (a contact, a coil, a function
    /// block): the elements an object of the workspace's grids may be dropped on.
    /// </summary>
    public abstract class DeviceBasedLadderElementViewModel : LadderElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceBasedLadderElementViewModel"/> class.
        /// </summary>
        protected DeviceBasedLadderElementViewModel(LadderEntity entity, RungController parentRung)
            : base(entity, parentRung)
        {
        }
    }
}
