/*
 * Holds the commissioning navigation tree and the item currently selected in it. The tree has one
 * root header with one child per commissioning page. Selection flows both ways through a single
 * event. Setting SelectedItem publishes a CommissioningTreeSelectionChangeEvent that carries the
 * item's type. The presenter also subscribes to that event, so any publisher can move the tree
 * selection by type. The subscription handler writes the backing field directly and raises the
 * notification itself, so it never publishes again.
 */
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioningTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    public class ModuleCommissioningTreePresenter : ModuleCommissioningTreeController
    {
        #region Fields

        /// <summary>
        /// Bound as the tree's root collection; it only ever holds the commissioning header.
        /// </summary>
        private readonly ObservableCollection<CommissioningTreeItemViewModel> _itemsList;
        /// <summary>
        /// Root header of type None. Its direct children are searched when a selection arrives by
        /// type.
        /// </summary>
        private readonly CommissioningTreeItemViewModel _commissioningItem;
        private CommissioningTreeItemViewModel _selectedItem;

        #endregion

        #region Properties

        public ObservableCollection<CommissioningTreeItemViewModel> ItemsList
        {
            get { return _itemsList; }
        }

        /// <summary>
        /// Setting a different item notifies bindings. For a non-null item it also broadcasts the
        /// item's type. Setting the same item raises nothing, and setting null notifies without
        /// publishing.
        /// </summary>
        public CommissioningTreeItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    RaisePropertyChanged("SelectedItem");
                    if (_selectedItem != null)
                    {
                        var args = new CommissioningTreeSelectionChangeEventArgs
                        {
                            CommissioningTreeItemType = _selectedItem.Type
                        };

                        // This presenter is also a subscriber, so the broadcast returns to
                        // CommissioningTreeSelectionChange. There the type matches the current
                        // selection, and handling stops.
                        PresenterHelper.Publish<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(args);
                    }
                }
            }
        }

        #endregion

        #region Constructor

        public ModuleCommissioningTreePresenter()
        {
            // The subscription comes before the initial selection below, so that first publish
            // also returns here, delivered on the UI thread.
            PresenterHelper.Suscribe<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(CommissioningTreeSelectionChange, ThreadOption.UIThread);

            _itemsList = new ObservableCollection<CommissioningTreeItemViewModel>();

            // The header has type None, so its IsSelected setter ignores every change and it never
            // shows as selected.
            _commissioningItem = new CommissioningTreeItemViewModel(Resources.LocalizationResources.headerCommissioning, CommissioningTreeItemType.None);
            _itemsList.Add(_commissioningItem);

            var connectionItem = new CommissioningTreeItemViewModel(LocalizationResources.headerConnection, CommissioningTreeItemType.Connection);
            _commissioningItem.Children.Add(connectionItem);

            var firmwareUpdateItem = new CommissioningTreeItemViewModel(LocalizationResources.headerFirmwareUpdate, CommissioningTreeItemType.FirmwareUpdate);
            _commissioningItem.Children.Add(firmwareUpdateItem);

            var memoryManagementItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuMemoryManagement, CommissioningTreeItemType.MemoryManagement);
            _commissioningItem.Children.Add(memoryManagementItem);

            var checkPlcItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuCheckPlc, CommissioningTreeItemType.CheckPlc);
            _commissioningItem.Children.Add(checkPlcItem);

            var rtcTimeItem = new CommissioningTreeItemViewModel(LocalizationResources.headerMenuRtcTime, CommissioningTreeItemType.RtcTime);
            _commissioningItem.Children.Add(rtcTimeItem);

            // Selecting Connection publishes its type once at construction, so listeners learn of
            // it before the user clicks anything.
            SelectedItem = connectionItem;
            // The SelectedItem setter does not touch the item's IsSelected flag, so the tree
            // highlight has to be set separately.
            connectionItem.IsSelected = true;            
        }

        /// <summary>
        /// Handles a selection made by type elsewhere. It clears the old item's flag, takes the
        /// header's first child of that type, flags it and notifies bindings. A type that matches
        /// no child, such as None, leaves the selection null.
        /// </summary>
        private void CommissioningTreeSelectionChange(CommissioningTreeSelectionChangeEventArgs e)
        {
            // Skips events for the type already selected, including the echo of this presenter's
            // own publish.
            if (_selectedItem == null || _selectedItem.Type != e.CommissioningTreeItemType)
            {
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }

                // Only the header's direct children are searched, not deeper descendants.
                _selectedItem = _commissioningItem.Children.FirstOrDefault(i => i.Type == e.CommissioningTreeItemType);

                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = true;
                }

                // Raised even when no child matched, so bindings see the null selection.
                RaisePropertyChanged("SelectedItem");
            }
        }

        #endregion       
    }
}
