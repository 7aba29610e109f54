using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// What the assistant of a pulse generator edits: the generator's function, output mode and limits.
    /// </summary>
    public abstract class PulseGeneratorAdvancedViewModel : PulseTrainOutput
    {
    }
}
