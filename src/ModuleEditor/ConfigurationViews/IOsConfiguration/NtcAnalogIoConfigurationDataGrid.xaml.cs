namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
    using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
    using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

    #endregion

    /// <summary>
    /// The NTC analog Io configuration data grid
    /// </summary>
    public partial class NtcAnalogIoConfigurationDataGrid
    {
        /// <summary>
        /// The module editor presenter
        /// </summary>
        private ModuleEditorPresenter _moduleEditorPresenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="NtcAnalogIoConfigurationDataGrid"/> class.
        /// </summary>
        public NtcAnalogIoConfigurationDataGrid()
        {
            this.InitializeComponent();
            new GridColumnResizeHelper().AjustColumnsSize(AnaInputDatagrid, new System.Collections.Generic.List<int> { 5 });
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = e.OldValue as ModuleEditorPresenter;

            if (viewModel != null)
            {
                viewModel.PropertyChanged -= this.OnModuleEditorPresenterPropertyChanged;
            }

            var moduleEditorPresenter = e.NewValue as ModuleEditorPresenter;

            if (moduleEditorPresenter != null)
            {
                this._moduleEditorPresenter = moduleEditorPresenter;
                moduleEditorPresenter.PropertyChanged += this.OnModuleEditorPresenterPropertyChanged;

                this.UpdateHelpSection();
            }
        }

        /// <summary>
        /// Called when [module editor presenter property changed].
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = sender as ModuleEditorPresenter;
            if (viewModel != null && e.PropertyName.Equals("PresenterConfiguration"))
            {
                this.UpdateHelpSection();
            }
        }

        /// <summary>
        /// Ends the current edit of the grid, cancelling it when ending the edit fails.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.
        /// </param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.AnaInputDatagrid.EndEdit();
            }
            catch
            {
                this.AnaInputDatagrid.CancelEdit();
            }
        }

        /// <summary>
        /// Assistants the button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void AssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var ioPresenter = (IoPresenter)this.AnaInputDatagrid.DataContext;
            var analogIoVm = (AnalogIOViewModel)ioPresenter.SelectedItem;

            var popupWindows = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 640,
                Width = 840,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = string.Format(
                    JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.assistantIWConfiguration,
                    analogIoVm.Source.Address)
            };

            popupWindows.PopupContent = new NtcAnalogIoConfigurationAssistant(popupWindows)
            {
                DataContext = analogIoVm
            };

            new HelpSubscriptionHelper(popupWindows).SubscribeF1ToHelp();

            popupWindows.ShowDialog();

            analogIoVm.CleanCurrentViewModel();
        }

        /// <summary>
        /// Updates the help section.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown when the current view type is not an NTC analog view.</exception>
        private void UpdateHelpSection()
        {
            if (this._moduleEditorPresenter != null)
            {
                var ioPresenter = this._moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (ioPresenter != null)
                {
                    string sectionId;
                    switch (ioPresenter.CurrentViewType)
                    {
                        case (Business.Controllers.ModuleEditor.ConfigurationViewType.NtcAnalogAssistantConfigurationView):
                        case (Business.Controllers.ModuleEditor.ConfigurationViewType.NtcAnalogConfigurationView):
                            if (CatalogHelper.IsTM2(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(ioPresenter.DeviceSource.Reference)))
                            {
                                sectionId = HelpSubscriptionHelper.GetTm2HelpSection(ioPresenter.DeviceSource.Reference);
                            }
                            else
                            {
                                sectionId = "HardwareTm3AnalogInputSection";
                            }
                            break;
                        default:
                            throw new InvalidOperationException();
                    }

                    this.SetValue(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties.HelpProperty.SectionIdProperty, sectionId);
                }
            }
        }
    }
}
