/*
 * Adapts DeviceController to IPresenterConfiguration for a single device, passing the view model,
 * device and view type to the base class and offering no apply or cancel commands and no selected
 * address.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class DevicePresenter : DeviceController, IPresenterConfiguration
    {
        public ICommand ApplyAllCommand { get { return null; } }

        public ICommand CancelAllCommand { get { return null; } }

        public string GetSelectedAddress { get { return null; } }

        /// <summary>
        /// All construction work is done by the DeviceController base.
        /// </summary>
        public DevicePresenter(PlcViewModel plcViewModel, DeviceObject device, ConfigurationViewType configurationViewType)
            : base(plcViewModel, device, configurationViewType)
        {
        }
    }
}
