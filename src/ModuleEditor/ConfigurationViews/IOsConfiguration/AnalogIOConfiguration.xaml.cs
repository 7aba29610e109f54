/*
 * Shows a grid of analog channel settings whose visible columns, fallback header, filter header
 * and help section follow the view type and the bound presenter. The constructor fixes the view
 * type and wires the events. DataContextChanged tracks the current ModuleEditorPresenter and moves
 * the subscription to it, and a change of its PresenterConfiguration refreshes the filter header
 * and help section. Loaded hides columns for the view type, and both the apply button and Unloaded
 * close any open row edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public partial class AnalogIOConfiguration
    {
        /// <summary>
        /// Fixed at construction and used only to pick the visible columns, while the help section
        /// is chosen from the presenter's own CurrentViewType.
        /// </summary>
        private readonly ConfigurationViewType _typeOfView;
        /// <summary>
        /// Set only when the new data context is a ModuleEditorPresenter, so a null or other data
        /// context leaves the previous presenter in place for the update methods.
        /// </summary>
        private ModuleEditorPresenter _moduleEditorPresenter;
        private Entities.Program.CpuBehaviorConfiguration _cpuBehavior;


        public AnalogIOConfiguration(ConfigurationViewType typeOfView)
        {
            _typeOfView = typeOfView;
            InitializeComponent();
            // This is the same handler as the apply button, so leaving the view commits a pending
            // row edit, or cancels it if committing throws.
            Unloaded += ApplyCancelButtons_ApplyButtonClick; // quit edition mode when select another view

            var ajustColumnsHelper = new GridColumnResizeHelper();
            // This is the first sizing call, with its own list of integers; HideUselessColumns
            // calls the helper again on load with a list chosen for the view type.
            ajustColumnsHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 4, 5, 6, 7, 11 });

            // When CpuBehavior.MaintainOnFallback is true the column gets the maintain-value
            // header, otherwise the fallback-value header.
            AnaInputDatagrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerFallBackValue;

            // Loaded keeps that header in step with the current project's CpuBehavior while this
            // control is loaded.
            Unloaded += (s, e) => _cpuBehavior.PropertyChanged -= OnCpuBehaviorPropertyChanged;

            Loaded += AnalogInputsConfigurationLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old presenter to the new one, so only
        /// the bound presenter can refresh this control. UpdateFilterHeader runs in every case but
        /// does nothing until a presenter with an IoPresenter configuration is known.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var removedPresenter = e.OldValue as ModuleEditorPresenter;
            if (removedPresenter != null)
            {
                removedPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;
            }

            var newPresenter = e.NewValue as ModuleEditorPresenter;
            if (newPresenter != null)
            {
                _moduleEditorPresenter = newPresenter;
                newPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;

                UpdateHelpSection();
            }

            UpdateFilterHeader();
        }

        /// <summary>
        /// Chooses a help topic from the presenter's view type and the device's catalogue family,
        /// then stores it in the attached help property on this control. Without a presenter or an
        /// IoPresenter configuration it leaves the property unchanged.
        /// </summary>
        private void UpdateHelpSection()
        {
            if (_moduleEditorPresenter != null)
            {
                var ioPresenterConfiguration = _moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (ioPresenterConfiguration != null)
                {
                    string helpSectionId;
                    // Looks up the catalogue entry by the device reference through the service
                    // locator; the result is used only by the CatalogHelper family checks below.
                    var catalogueItem = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(ioPresenterConfiguration.DeviceSource.Reference);
                    // For example, an AnalogIoExtended view for a TM3 device gets
                    // "HardwareTm3AnalogInputSection". For a TM2 or cartridge device the section
                    // comes from a helper keyed by the device reference, and any other device gets
                    // the generic analog section.
                    switch (ioPresenterConfiguration.CurrentViewType)
                    {
                        case ConfigurationViewType.AnalogOutputs:
                            {
                                // The family checks run in the order TM2, TM3, cartridge, so the
                                // first match wins.
                                if (CatalogHelper.IsTM2(catalogueItem))
                                {
                                    helpSectionId = HelpSubscriptionHelper.GetTm2HelpSection(ioPresenterConfiguration.DeviceSource.Reference);
                                }
                                else if (CatalogHelper.IsTM3(catalogueItem))
                                {
                                    helpSectionId = "HardwareTm3AnalogOutputSection";
                                }
                                else if (CatalogHelper.IsCartridge(catalogueItem))
                                {
                                    helpSectionId = HelpSubscriptionHelper.GetCartridgeSection(ioPresenterConfiguration.DeviceSource.Reference);
                                }
                                else
                                {
                                    helpSectionId = "HardwareAnalogOutput";
                                }

                                break;
                            }

                        case ConfigurationViewType.AnalogInputsStandard:
                        case ConfigurationViewType.AnalogIoExtended:
                        {
                            if (CatalogHelper.IsTM2(catalogueItem))
                            {
                                helpSectionId = HelpSubscriptionHelper.GetTm2HelpSection(ioPresenterConfiguration.DeviceSource.Reference);
                            }
                            else if (CatalogHelper.IsTM3(catalogueItem))
                            {
                                helpSectionId = "HardwareTm3AnalogInputSection";
                            }
                            else if (CatalogHelper.IsCartridge(catalogueItem))
                            {
                                helpSectionId = HelpSubscriptionHelper.GetCartridgeSection(ioPresenterConfiguration.DeviceSource.Reference);
                            }
                            else
                            {
                                helpSectionId = "HardwareAnalogInput";
                            }

                            break;
                        }

                        // Any other view type, such as DiscretInputsStandard, throws
                        // InvalidOperationException, so this control must only be bound to
                        // presenters whose configuration is an analog view.
                        default:
                            throw new InvalidOperationException();
                    }

                    SetValue(AttachedProperties.HelpProperty.SectionIdProperty, helpSectionId);
                }
            }
        }

        /// <summary>
        /// Reacts only when PresenterConfiguration is replaced, because the filter header and help
        /// section both derive from it; other property changes are ignored.
        /// </summary>
        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var newPresenter = sender as ModuleEditorPresenter;
            if (newPresenter != null && e.PropertyName.Equals("PresenterConfiguration"))
            {
                UpdateFilterHeader();
                UpdateHelpSection();
            }
        }

        /// <summary>
        /// The filter column title becomes the filter-level header when the configuration's
        /// IsFilterLevelHeader is true, otherwise the plain filter header.
        /// </summary>
        private void UpdateFilterHeader()
        {
            if (_moduleEditorPresenter != null)
            {
                var ioPresenterConfiguration = _moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (ioPresenterConfiguration != null)
                {
                    AnaInputDatagrid.Columns["Filter"].Title = ioPresenterConfiguration.IsFilterLevelHeader ? LocalizationResources.headerFilterLevel : LocalizationResources.headerFilter;
                }
            }
        }

        /// <summary>
        /// Loaded can fire again each time the control is re-added to the visual tree, so the
        /// columns and header are reset on every load.
        /// </summary>
        private void AnalogInputsConfigurationLoaded(object sender, RoutedEventArgs e)
        {
            if (_cpuBehavior != null)
            {
                _cpuBehavior.PropertyChanged -= OnCpuBehaviorPropertyChanged;
            }
            _cpuBehavior = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
            _cpuBehavior.PropertyChanged += OnCpuBehaviorPropertyChanged;
            OnCpuBehaviorPropertyChanged(this, new PropertyChangedEventArgs("MaintainOnFallback"));
            HideUselessColumns();
            UpdateFilterHeader();
        }

        /// <summary>
        /// Only Filter, FilterUnit, Sampling and FallbackValue differ between cases; the R, T, B,
        /// their unit columns, Activation and Reactivation are hidden for every analog view type.
        /// Any other view type leaves visibility as it is and skips the resize.
        /// </summary>
        private void HideUselessColumns()
        {
            var ajustColumnsHelper = new GridColumnResizeHelper();
            switch (_typeOfView)
            {
                case ConfigurationViewType.AnalogInputsStandard:
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false;
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    FallbackColumn.Visible = false;
                    FilterColumn.Visible = true;
                    FilterUnitColumn.Visible = true;
                    SamplingColumn.Visible = true;
                    // Standard inputs show filter, filter unit and sampling.
                    ajustColumnsHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4, 5, 6, 11 });
                    break;
                case ConfigurationViewType.AnalogOutputs:
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false;
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    // Outputs show only the fallback column among the optional ones.
                    FallbackColumn.Visible = true;
                    FilterColumn.Visible = false;
                    FilterUnitColumn.Visible = false;
                    SamplingColumn.Visible = false;
                    ajustColumnsHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4, 5, 6, 9 });
                    break;
                case ConfigurationViewType.AnalogIoExtended:
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false;
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    FallbackColumn.Visible = false;
                    FilterColumn.Visible = true;
                    FilterUnitColumn.Visible = true;
                    // Extended views show filter and filter unit but not sampling, and their
                    // sizing list has one entry fewer than the other two cases.
                    SamplingColumn.Visible = false;
                    ajustColumnsHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4, 5, 6 });
                    break;
            }
        }

        private void OnCpuBehaviorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MaintainOnFallback")
            {
                AnaInputDatagrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerFallBackValue;
            }
        }

        /// <summary>
        /// Commits the grid's current edit. If EndEdit throws, the edit is discarded instead and
        /// that exception is swallowed, so the grid leaves edit mode either way.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                AnaInputDatagrid.EndEdit();
            }
            catch
            {
                AnaInputDatagrid.CancelEdit();
            }
        }
    }
}
