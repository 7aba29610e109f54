/*
 * Code-behind for the discrete-outputs configuration view, built like the inputs view but for
 * outputs, with grid column index 4 passed to the resize helper. It also tracks the current
 * project's CpuBehaviorConfiguration so the "FallbackValue" column title shows the maintain-value
 * header when MaintainOnFallback is true and the fallback-value header otherwise. That title is
 * set in the constructor, again on every Loaded, and on each MaintainOnFallback change.
 * Help-section updates follow the ModuleEditorPresenter set as DataContext. Pending grid edits are
 * committed when the view unloads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration {
  /// <summary>
  /// Interaction logic for DiscretOutputsConfiguration.xaml
  /// </summary>
  public partial class DiscretOutputsConfiguration {
    ModuleEditorPresenter _moduleEditorPresenter;
    /// <summary>
    /// CPU behaviour object whose PropertyChanged this view is subscribed to. Keeping the reference
    /// lets OnLoaded unsubscribe from it if the project's instance is replaced.
    /// </summary>
    CpuBehaviorConfiguration _cpuBehavior;

    /// <summary>
    /// Initializes a new instance of the DiscretOutputsConfiguration class.
    /// </summary>
    public DiscretOutputsConfiguration() {
      InitializeComponent();
      Unloaded += ApplyCancelButtons_ApplyButtonClick;

      GridColumnResizeHelper gridhelper = new GridColumnResizeHelper();
      gridhelper.AjustColumnsSize(DiscretOutputDatagrid, new List<int> { 4 });

      //Customize Header Columns
      DiscretOutputDatagrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerFallBackValue;
      // Subscribing at construction makes the title follow MaintainOnFallback toggles even before
      // the first Loaded.
      _cpuBehavior = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
      _cpuBehavior.PropertyChanged += OnCpuBehaviorPropertyChanged;
      Loaded += OnLoaded;
      DataContextChanged += OnDataContextChanged;
    }

    void OnCpuBehaviorPropertyChanged(object sender, PropertyChangedEventArgs e) {
      // The title is read from the current project, not from the sender, so it reflects the
      // project's present settings object.
      if (e.PropertyName == "MaintainOnFallback") DiscretOutputDatagrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerFallBackValue;
    }

    /// <summary>
    /// If the current project now holds a different CpuBehavior instance, the subscription moves to
    /// it. Only one settings object then drives the title, and the title is recomputed from the new
    /// one.
    /// </summary>
    void OnLoaded(object sender, RoutedEventArgs e) {
      CpuBehaviorConfiguration cpuBehavior = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
      if (cpuBehavior != _cpuBehavior) {
        if (_cpuBehavior != null) {
          _cpuBehavior.PropertyChanged -= OnCpuBehaviorPropertyChanged;
        }
        _cpuBehavior = cpuBehavior;
        _cpuBehavior.PropertyChanged += OnCpuBehaviorPropertyChanged;
      }
      DiscretOutputDatagrid.Columns["FallbackValue"].Title = cpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerFallBackValue;
    }

    /// <summary>
    /// Swapping the handler between presenters keeps replaced presenters from triggering help
    /// updates here.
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
        if (e.PropertyName.Equals("PresenterConfiguration")) {
          UpdateHelpSection();
        }
      }
    }

    /// <summary>
    /// Commits the cell being edited; if that throws, the edit is cancelled instead.
    /// </summary>
    void ForceEndEdit() {
      try {
        // forces grid to take value being edited
        DiscretOutputDatagrid.EndEdit();
      }
      catch {
        DiscretOutputDatagrid.CancelEdit();
      }
    }
    /// <summary>
    /// Wired to Unloaded in the constructor.
    /// </summary>
    void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e) {
      ForceEndEdit();
    }

    void UpdateHelpSection() {
      if (_moduleEditorPresenter != null) {
        // Only a DiscretOutputPresenter configuration sets a section; otherwise the existing
        // section id is kept.
        var moduleEditorPresenter = _moduleEditorPresenter.PresenterConfiguration as DiscretOutputPresenter;
        if (moduleEditorPresenter != null) {
          var module =
              ServiceLocator.Current.GetInstance<ICatalogueService>()
                  .GetCatalogueItem(moduleEditorPresenter.Source.Reference);

          // TM2 modules map to "HardwareTm2DiscretOutputsSection"; all others map to the TM3
          // section.
          string sectionId = CatalogHelper.IsTM2(module) ? "HardwareTm2DiscretOutputsSection" : "HardwareTm3DiscretOutputsSection";

          SetValue(AttachedProperties.HelpProperty.SectionIdProperty, sectionId);
        }
      }
    }

    
  }
}
