/*
 * Code-behind for the module hardware tree. It takes its presenter from the "PresenterKey"
 * resource, forwards tree selections to that presenter and publishes them, and focuses and selects
 * the name box's text when the box appears.
 */
using System.Windows;
using System.Windows.Controls;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree {

  public partial class ModuleHardwareTree {
    readonly ModuleHardwareTreePresenter _presenter;

    public ModuleHardwareTree() {
      InitializeComponent();
      // FindResource throws if the key is missing, and the cast throws if the resource has another
      // type.
      _presenter = (ModuleHardwareTreePresenter)FindResource("PresenterKey");
    }

    /// <summary>
    /// Exposes module hardware tree presenter on view level
    /// </summary>
    public ModuleHardwareTreePresenter Presenter {
      get {
        return _presenter;
      }
    }

    /// <summary>
    /// SelectedItem is set before publishing so listeners see the new item. Selections that are not
    /// HardwareTreeItemViewModel are ignored.
    /// </summary>
    void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
      var selectedItem = e.NewValue as HardwareTreeItemViewModel;
      if (selectedItem != null && null != _presenter) {
        _presenter.HardwareTreeViewModel.SelectedItem = selectedItem;
        _presenter.PublishSelectionChange();
      }
    }

    /// <summary>
    /// Focusing and selecting all text lets typing replace the whole name at once; hiding the box
    /// does nothing.
    /// </summary>
    void NameBoxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
      var box = (TextBox)sender;
      if (box.IsVisible) {
        box.Focus();
        box.SelectAll();
      }
    }
  }
}
