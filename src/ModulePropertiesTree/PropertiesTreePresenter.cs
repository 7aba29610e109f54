/*
 * Builds the fixed tree of project property pages and tracks which page is selected. The
 * constructor creates one root item, typed None, holding five page items, and selects the front
 * page before any view is attached. Assigning SelectedItem raises a change notification and, for a
 * non-null item, publishes a PropertiesTreeSelectionChangeEvent carrying that item's type, which
 * is how the rest of the editor learns which page was chosen.
 */
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModulePropertiesTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    public class PropertiesTreePresenter : PropertiesTreeController
    {
        #region Fields

        /// <summary>
        /// Properties items list.
        /// </summary>
        private readonly ObservableCollection<PropertiesTreeItemViewModel> _itemsList;

        /// <summary>
        /// The project properties item.
        /// </summary>
        private readonly PropertiesTreeItemViewModel _projectPropertiesItem;

        /// <summary>
        /// The selected item private.
        /// </summary>
        private PropertiesTreeItemViewModel _selectedItem;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the items list.
        /// </summary>
        /// <value>
        /// The items list.
        /// </value>
        public ObservableCollection<PropertiesTreeItemViewModel> ItemsList
        {
            get
            {
                return _itemsList;
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public PropertiesTreeItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Only a different item triggers anything, so reselecting the current page
                // publishes nothing.
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    // The field is set before the notification and the event, so handlers that
                    // read SelectedItem see the new item.
                    RaisePropertyChanged("SelectedItem");
                    // Clearing the selection with null notifies bindings but publishes no event.
                    if (_selectedItem != null)
                    {
                        PropertiesTreeSelectionChangeEventArgs args = new PropertiesTreeSelectionChangeEventArgs()
                        {
                            PropertiesTreeItemType = _selectedItem.Type
                        };

                        PresenterHelper.Publish<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(args);
                    }
                }
            }
        }

        #endregion

        public PropertiesTreePresenter()
        {
            _itemsList = new ObservableCollection<PropertiesTreeItemViewModel>();
            // The root is typed None, which its IsSelected setter refuses, so its flag stays
            // false; it starts expanded because items default to IsExpanded true, so the five
            // pages are visible at once.
            _projectPropertiesItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeMain, Events.Properties.PropertiesTreeItemType.None);
            _itemsList.Add(_projectPropertiesItem);

            var mainPageItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeFrontPage, PropertiesTreeItemType.UserInformations);
            _projectPropertiesItem.Children.Add(mainPageItem);

            var companyInformationsItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeCompany, PropertiesTreeItemType.CompanyInformations);
            _projectPropertiesItem.Children.Add(companyInformationsItem);

            var projectInformationsItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeProjectInformation, PropertiesTreeItemType.ProjectInformations);
            _projectPropertiesItem.Children.Add(projectInformationsItem);

            var projectProtectionItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeProjectProtection, PropertiesTreeItemType.ProjectProtection);
            _projectPropertiesItem.Children.Add(projectProtectionItem);

            var applicationProtectionItem = new PropertiesTreeItemViewModel(LocalizationResources.headerPropertiesTreeApplicationProtection, PropertiesTreeItemType.ApplicationProtection);
            _projectPropertiesItem.Children.Add(applicationProtectionItem);


            // This publishes the first selection event, with the UserInformations type, during
            // construction, that is when the view's resource is created.
            SelectedItem = mainPageItem;
            // Setting the flag lets the TwoWay binding highlight the item in the tree; when the
            // tree reports this selection back, the setter sees the same item and publishes
            // nothing more.
            mainPageItem.IsSelected = true;
        }
    }
}
