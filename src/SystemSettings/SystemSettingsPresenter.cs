/*
 * Builds the tree of settings pages for the system settings window and switches the page being
 * edited as the tree selection changes. The constructor fills ItemsList with one root node whose
 * children are the pages. It also resolves the program workspace controller from the service
 * locator for the base controller. Before switching pages, the selection setter lets the attached
 * view offer to apply or cancel whenever apply is currently possible. It then points
 * CurrentSystemSettingsViewModel at the matching view model from the base class. The apply and
 * cancel commands wrap base-class methods and are built once, on first use.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsPresenter : SystemSettingsController
    {
        #region variables

        /// <summary>
        /// Readonly and exposed directly, so the tree binds to this one collection for the
        /// presenter's lifetime. Nodes are only added to it in the constructor.
        /// </summary>
        private readonly ObservableCollection<SystemSettingsTreeItemViewModel> _itemsList;

        private SystemSettingsTreeItemType _selectedSystemSettingsTreeItemType;

        private ICommand _applyCommand;
        private ICommand _cancelAllCommand;

        #endregion

        #region constructors

        public SystemSettingsPresenter()
        {
            _itemsList = new ObservableCollection<SystemSettingsTreeItemViewModel>();
            ProgramWorkspaceController = ServiceLocator.Current.GetInstance<Business.Controllers.ModuleProgramWorkspace.IProgramWorkspaceController>();

            // The root has type None, which the view refuses to select and which the selection
            // setter maps to no page.
            var systemEntity = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsSystem, SystemSettingsTreeItemType.None);
                
            ItemsList.Add(systemEntity);

            // General starts selected, so the tree opens on that page.
            var childEntity = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsGeneral, SystemSettingsTreeItemType.General) {IsSelected = true};
            systemEntity.Children.Add(childEntity);

            childEntity = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsLadderEditor, SystemSettingsTreeItemType.LadderEditor);
            systemEntity.Children.Add(childEntity);           

            childEntity = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsConfiguration,SystemSettingsTreeItemType.Configuration);
            systemEntity.Children.Add(childEntity);

            var productVersionProvider = ServiceLocator.Current.GetInstance<IProductVersionProvider>();
            var productsVersionDeployed = productVersionProvider.GetProductVersionsDeployed();

            // Activation is listed only when the provider returns a list whose first entry is not
            // FamilyType.Secure. A null list hides it, and an empty list is tested through the
            // enum's default value.
            if ((productsVersionDeployed != null) && (productsVersionDeployed.FirstOrDefault() != FamilyType.Secure))
            {
                childEntity = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsActivation, SystemSettingsTreeItemType.Activation);                
                systemEntity.Children.Add(childEntity);
            }
        }

        #endregion

        #region properties

        public ObservableCollection<SystemSettingsTreeItemViewModel> ItemsList
        {
            get { return _itemsList; }
        }

        public SystemSettingsTreeItemType SelectedSystemSettingsTreeItemType
        {
            get { return _selectedSystemSettingsTreeItemType; }
            set
            {
                // The prompt runs before the field changes, so applying or cancelling acts on the
                // page still shown, not on the one being opened.
                if (ApplyCommandCanExecute())
                {
                    //première désselection
                    if (AttachedView != null)
                    {
                        AttachedView.AskApplySettingsChanges();
                    }
                }

                _selectedSystemSettingsTreeItemType = value;

                // None and any other unlisted value leave CurrentSystemSettingsViewModel on the
                // previous page, while the field still takes the new value.
                if (value == SystemSettingsTreeItemType.General)
                {
                    CurrentSystemSettingsViewModel = GeneralSettingsViewModel;
                }
                else if (value == SystemSettingsTreeItemType.LadderEditor)
                {
                    CurrentSystemSettingsViewModel = LadderEditorSettingsViewModel;
                }
                else if (value == SystemSettingsTreeItemType.Configuration)
                {
                    CurrentSystemSettingsViewModel = ConfigurationSettingsViewModel;
                }
                else if (value == SystemSettingsTreeItemType.Activation)
                {
                    CurrentSystemSettingsViewModel = ActivationSettingsViewModel;
                }

                RaisePropertyChanged("SelectedSystemSettingsTreeItemType");
            }
        }

        #region commands

        public ICommand ApplyCommand
        {
            // Created on first read and then cached, so every binding and the view's prompt use
            // the same command object.
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute)); }
        }

        #endregion

        #endregion
    }
}
