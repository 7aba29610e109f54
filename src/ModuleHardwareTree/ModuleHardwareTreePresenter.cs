/*
 * Exposes the hardware tree controller to the view and keeps its selection in step with other
 * views through events. Rename state changes on the tree view model and the remove command become
 * HardwareTreeViewCommandEvent messages. PublishSelectionChange broadcasts the selected tree item,
 * and CurrentConfigurationItemChanged takes such broadcasts from other senders and walks the whole
 * tree with UpdateSelection to mark the matching node.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Events;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree
{
    /// <summary>
    /// Expose the ModuleHardwareTreeController to the UI.
    /// </summary>
    public class ModuleHardwareTreePresenter : ModuleHardwareTreeController, IHardwareTreePresenter
    {
        #region Fields

        private ICommand _renameDeviceCommand;
        private ICommand _removeDeviceCommand;

        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleHardwareTreePresenter()
        {
            // If the view model is null at this point, this presenter forwards no rename changes.
            if (HardwareTreeViewModel != null)
            {
                HardwareTreeViewModel.PropertyChanged += OnHardwareTreeViewModelPropertyChanged;
            }

            // Handled on the UI thread because the handler sets IsSelected on tree items bound to
            // the view.
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                this.CurrentConfigurationItemChanged, ThreadOption.UIThread);
        }
        #endregion

        #region
        #region Commands
        /// <summary>
        /// Gets the RenameDeviceCommand.
        /// </summary>
        public ICommand RenameDeviceCommand
        {
            get { return _renameDeviceCommand ?? (_renameDeviceCommand = new RelayCommand(RenameDeviceExecute, RenameDeviceCanExecute)); }
        }

        /// <summary>
        /// Gets the RemoveDeviceCommand.
        /// </summary>
        public ICommand RemoveDeviceCommand
        {
            get
            {
                // Remove does not act directly: it publishes a Remove request for
                // HardwareTreeViewCommandEvent handlers, while enabling still comes from
                // RemoveDeviceCanExecute.
                return _removeDeviceCommand ?? (_removeDeviceCommand = new RelayCommand(
                    () => PresenterHelper.Publish
                        <HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.Remove)),
                    RemoveDeviceCanExecute));
            }
        }
        #endregion
        #endregion

        private static void OnHardwareTreeViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsRenamed maps to a Rename request and IsNotRenamed to EndRename; every other
            // property name is ignored.
            if (e.PropertyName.Equals("IsRenamed"))
            {
                PresenterHelper.Publish
                    <HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.Rename));
            }
            else if (e.PropertyName.Equals("IsNotRenamed"))
            {
                PresenterHelper.Publish
                    <HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(new HardwareTreeViewCommandEventArgs(RequestedCommand.EndRename));
            }
        }

        private void CurrentConfigurationItemChanged(CurrentConfigurationItemChangeEventArgs obj)
        {
            // Events this presenter published carry Sender set to this and are skipped, so its own
            // selection is not walked again.
            if (obj != null && obj.Sender != this)
            {
                foreach (var item in HardwareTreeViewModel.Items)
                {
                    UpdateSelection(item, obj.Device, obj.Type, obj.SerialLinePortNumber);
                }
            }
        }

        /// <summary>
        /// Recursive: a node whose type and key match is selected and its subtree is not visited,
        /// so descendants keep their earlier state; any other node is deselected and its children
        /// are searched. For Plc, and for any type other than Device or SerialLinePort, a matching
        /// type alone is enough.
        /// </summary>
        private static void UpdateSelection(HardwareTreeItemViewModel node, Entities.PLCObjects.DeviceEntities.DeviceObject device, ModuleHardwareTreeItemType type, int serialLinePortNumber)
        {
            if (node.Type == type)
            {
                if (type == ModuleHardwareTreeItemType.Device)
                {
                    // Device nodes match on their DeviceObject via Equals; SerialLinePort nodes
                    // match on port number.
                    if (node.HardwareDeviceViewModel.DeviceObject.Equals(device))
                    {
                        node.IsSelected = true;
                        return;
                    }
                    else
                    {
                        node.IsSelected = false;
                    }
                }
                else if (type == ModuleHardwareTreeItemType.Plc)
                {
                    node.IsSelected = true;
                    return;
                }
                else if (type == ModuleHardwareTreeItemType.SerialLinePort)
                {
                    if (node.PortNumber == serialLinePortNumber)
                    {
                        node.IsSelected = true;
                        return;
                    }
                    else
                    {
                        node.IsSelected = false;
                    }
                }
                else
                {
                    node.IsSelected = true;
                    return;
                }
            }
            else
            {
                node.IsSelected = false;
            }

            foreach (var child in node.Children)
            {
                UpdateSelection(child, device, type, serialLinePortNumber);
                // Stops at the first child left selected with the requested type and port number,
                // so later siblings are not visited. With type SerialLinePort, port 2, and
                // children for ports 1, 2 and 3: port 1 is deselected, port 2 is selected, and
                // port 3 keeps its old state.
                if (child.Type == type && child.PortNumber == serialLinePortNumber && child.IsSelected)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Publish an event that the selection has changed
        /// </summary>
        public void PublishSelectionChange()
        {
            var args = new CurrentConfigurationItemChangeEventArgs();
            // With no selected item, the args keep their defaults and Sender is never set to this,
            // so the event is still published and this presenter's own handler also processes it.
            if (HardwareTreeViewModel.SelectedItem != null)
            {
                args.Device = HardwareTreeViewModel.SelectedItem.HardwareDeviceViewModel.DeviceObject;
                args.SerialLinePortNumber = HardwareTreeViewModel.SelectedItem.PortNumber;
                args.Type = HardwareTreeViewModel.SelectedItem.Type;
                args.Sender = this;
            }
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(args);
        }
    }
}
