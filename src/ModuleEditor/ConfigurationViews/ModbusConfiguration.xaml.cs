/*
 * Keeps this control's help section attached property in step with the ModuleEditorPresenter in
 * its DataContext. When the DataContext changes, the PropertyChanged subscription moves from the
 * old presenter to the new one, and the section is computed at once. After that, each change of
 * PresenterConfiguration recomputes it. A section is set only when the configuration is a
 * SerialLinePresenter: a cartridge device gets its cartridge section, and any other device gets
 * "SerialLine".
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for ModbusConfiguration.xaml
    /// </summary>
    public partial class ModbusConfiguration : UserControl
    {
        public ModbusConfiguration()
        {
            InitializeComponent();
            // Attached once here; this handler then manages the presenter subscription for every
            // later DataContext.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldPresenter = e.OldValue as ModuleEditorPresenter;
            if (oldPresenter != null)
            {
                // Unsubscribing stops a replaced presenter from resetting this control's section
                // later.
                oldPresenter.PropertyChanged -= NewModuleEditorPresenterOnPropertyChanged;
            }
            var newPresenter = e.NewValue as ModuleEditorPresenter;
            if (newPresenter != null)
            {
                newPresenter.PropertyChanged += NewModuleEditorPresenterOnPropertyChanged;
                // Set immediately, because PropertyChanged reports only later changes of the
                // configuration.
                SetSection(newPresenter.PresenterConfiguration);
            }
        }

        /// <summary>
        /// this method set the section as a controller attached proprety
        /// </summary>
        /// <param name="presenterConfiguration"></param>
        private void SetSection(IPresenterConfiguration presenterConfiguration)
        {
            var serialLinePresenter = presenterConfiguration as SerialLinePresenter;
            if (serialLinePresenter != null)
            {
                // The catalog service is resolved through the service locator on each call, and
                // the device reference is looked up in the catalog to decide whether it is a
                // cartridge.
                var section = Catalog.BusinessCatalog.CatalogHelper.IsCartridge(Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<Catalog.ServicesCatalog.ICatalogueService>().GetCatalogueItem(serialLinePresenter.Device.Reference)) ? HelpSubscriptionHelper.GetCartridgeSection(serialLinePresenter.Device.Reference) : "SerialLine";
                // For any configuration that is not a SerialLinePresenter, the section set earlier
                // stays as it was.
                SetValue(HelpProperty.SectionIdProperty, section);
            }
        }

        private void NewModuleEditorPresenterOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var presenter = sender as ModuleEditorPresenter;
            if (presenter != null)
            {
                // Other property names are ignored, since only replacing the configuration object
                // can change the section.
                if (e.PropertyName.Equals("PresenterConfiguration"))
                {
                    SetSection(presenter.PresenterConfiguration);
                }
            }
        }
    }
}
