using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// Keeps the one view of the current project's controller (devices, errors, power) that the
    /// hardware controllers share, and loads it again when the current project changes.
    /// </summary>
    public class HardwareErrorManagementService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareErrorManagementService"/> class.
        /// </summary>
        /// <param name="catalogueService">The catalog.</param>
        public HardwareErrorManagementService(ICatalogueService catalogueService)
        {
            this.PlcViewModel = new PlcViewModel(catalogueService);
            this.PlcViewModel.Load(SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc);
            SoMachineBasicContext.Instance.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.PlcViewModel.Load(SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc);
                }
            };
        }

        /// <summary>
        /// Gets the view of the current project's controller.
        /// </summary>
        public PlcViewModel PlcViewModel { get; private set; }
    }
}
