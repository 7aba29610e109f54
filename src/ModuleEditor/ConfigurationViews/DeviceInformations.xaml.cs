using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;

    /// <summary>
    /// Interaction logic for DeviceInformations.xaml.
    /// </summary>
    public partial class DeviceInformations
    {
        private ModuleEditorPresenter _moduleEditorPresenter;
                
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInformations"/> class.
        /// </summary>
        public DeviceInformations()
        {
            InitializeComponent();
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Handles the DataContextChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (_moduleEditorPresenter != null)
            {
                _moduleEditorPresenter.PropertyChanged -= this.OnModuleEditorPresenterPropertyChanged;
            }

            _moduleEditorPresenter = args.NewValue as ModuleEditorPresenter;

            if (_moduleEditorPresenter != null)
            {
                _moduleEditorPresenter.PropertyChanged += this.OnModuleEditorPresenterPropertyChanged;
                SetValue(HelpProperty.SectionIdProperty, this.GetSectionId());
            }
            else
            {
                SetValue(HelpProperty.SectionIdProperty, "DeviceInformations");
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The event data.</param>
        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            SetValue(HelpProperty.SectionIdProperty, this.GetSectionId());
        }

        /// <summary>
        /// Gets the section id depends on the selected device.
        /// </summary>
        /// <returns>The section id to set.</returns>
        private string GetSectionId()
        {
            if (_moduleEditorPresenter != null && _moduleEditorPresenter.PresenterConfiguration != null)
            {
                DeviceInformationsViewModel deviceInfos = ((DeviceController)_moduleEditorPresenter.PresenterConfiguration).DeviceInformationsViewModel;
                if (deviceInfos != null && deviceInfos.HardwareDeviceViewModel != null && deviceInfos.HardwareDeviceViewModel.DeviceObject != null)
                {
                    return deviceInfos.HardwareDeviceViewModel.DeviceObject.Reference;
                }
            }

            return "DeviceInformations";
        }
    }
}
