/*
 * Code-behind for the discrete-inputs configuration view. It passes column index 3 of the inputs
 * grid to GridColumnResizeHelper, follows whichever ModuleEditorPresenter arrives as DataContext,
 * and keeps the view's help section id matched to the module being edited. A DataContext change
 * moves the PropertyChanged subscription from the old presenter to the new one and refreshes the
 * help section. Each later "PresenterConfiguration" change refreshes it again. When the view
 * unloads, a cell still in edit is committed, or cancelled if committing throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration {
    /// <summary>
    /// Interaction logic for DiscretInputsConfiguration.xaml
    /// </summary>
    public partial class DiscretInputsConfiguration {
        /// <summary>
        /// Last presenter received as DataContext, read by UpdateHelpSection. It is not cleared
        /// when the DataContext becomes something else, so it keeps the previous presenter even
        /// after unsubscribing.
        /// </summary>
        ModuleEditorPresenter _moduleEditorPresenter;

        /// <summary>
        /// Initializes a new instance of the DiscretInputsConfiguration class.
        /// </summary>
        public DiscretInputsConfiguration() {
            InitializeComponent();
            // Unloading commits any pending cell edit, so a value typed just before the view
            // leaves the tree is still kept.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;

            GridColumnResizeHelper gridhelper = new GridColumnResizeHelper();
            gridhelper.AjustColumnsSize(DiscretInputsDatagrid, new List<int> { 3 });
            DataContextChanged += OnDataContextChanged;
            
        }

        /// <summary>
        /// Detaching from the old presenter first means a presenter that has been replaced can no
        /// longer trigger help updates on this view.
        /// </summary>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            var oldPresenter = e.OldValue as ModuleEditorPresenter;
            if (oldPresenter != null) {
                oldPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;
            }

            var newPresenter = e.NewValue as ModuleEditorPresenter;
            if (newPresenter != null) {
                _moduleEditorPresenter = newPresenter;
                newPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;
                UpdateHelpSection();
            }
        }

        void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            var presenter = sender as ModuleEditorPresenter;
            if (presenter != null) {
                // Only this property matters, because UpdateHelpSection reads nothing else from
                // the presenter.
                if (e.PropertyName.Equals("PresenterConfiguration")) {
                    UpdateHelpSection();
                }
            }
        }

        /// <summary>
        /// EndEdit pushes the cell's edited value into the grid. If it throws, CancelEdit drops the
        /// edit so the grid does not stay in edit mode.
        /// </summary>
        void ForceEndEdit() {
            try {
                // forces grid to take value being edited
                DiscretInputsDatagrid.EndEdit();
            }
            catch {
                DiscretInputsDatagrid.CancelEdit();
            }
        }

        void ApplyCancelButtons_ApplyButtonClick(object sender, System.Windows.RoutedEventArgs e) {
            ForceEndEdit();
        }

        void UpdateHelpSection() {
            if (_moduleEditorPresenter != null) {
                // Only a DiscretInputPresenter configuration sets a section. For any other
                // configuration the previously set section id stays as it was.
                var moduleEditorPresenter = _moduleEditorPresenter.PresenterConfiguration as DiscretInputPresenter;
                if (moduleEditorPresenter != null) {
                    var module =
                        ServiceLocator.Current.GetInstance<ICatalogueService>()
                            .GetCatalogueItem(moduleEditorPresenter.Source.Reference);

                    // A module the catalogue reports as TM2 gets
                    // "HardwareTm2DiscretInputsSection". Every other module, including an unknown
                    // reference, falls to the TM3 section.
                    string sectionId = CatalogHelper.IsTM2(module) ? "HardwareTm2DiscretInputsSection" : "HardwareTm3DiscretInputsSection";

                    SetValue(AttachedProperties.HelpProperty.SectionIdProperty, sectionId);
                }
            }
        }
    }
}
