using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// A row of the motion task tables grid: the table's address, symbol and comment, and the assistant
    /// that edits its steps.
    /// </summary>
    public class MotionTaskTablesViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a motion task table of the project.
        /// </summary>
        public MotionTaskTablesViewModel(MotionTaskTable source)
            : base(source)
        {
            this.MotionTaskTablesAssistantViewModel = new MotionTaskTablesAssistantViewModel(source);
        }

        /// <summary>
        /// Gets the assistant of the table's steps.
        /// </summary>
        public MotionTaskTablesAssistantViewModel MotionTaskTablesAssistantViewModel { get; private set; }
    }
}
