using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The errors of the configuration: the devices the controller can't take or feed.
    /// </summary>
    public class ErrorsController : ModuleEditorController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorsController"/> class.
        /// </summary>
        public ErrorsController(PlcViewModel plcViewModel)
        {
            this.PlcViewModel = plcViewModel;
        }

        /// <summary>Gets the view of the controller.</summary>
        public PlcViewModel PlcViewModel { get; }

        /// <summary>
        /// Gets the references of the devices in error.
        /// </summary>
        public IEnumerable<string> Errors
        {
            get
            {
                var devices = new[] { this.PlcViewModel.CpuDeviceViewModel, this.PlcViewModel.Cartridge1DeviceViewModel, this.PlcViewModel.Cartridge2DeviceViewModel }
                    .Where(d => d != null).Concat(this.PlcViewModel.ModuleDeviceViewModels);
                return devices.SelectMany(d => d.Errors).ToList();
            }
        }
    }
}
