using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The power consumption of the configuration, from the view of the controller.
    /// </summary>
    public class ConsumptionController : ModuleEditorController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConsumptionController"/> class.
        /// </summary>
        public ConsumptionController(PlcViewModel plcViewModel)
        {
            this.PlcViewModel = plcViewModel;
        }

        /// <summary>Gets the view of the controller, with its power figures.</summary>
        public PlcViewModel PlcViewModel { get; }
    }
}
