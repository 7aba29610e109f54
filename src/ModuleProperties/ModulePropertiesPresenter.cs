/*
 * Holds which properties-tree item is selected and points CurrentPropertiesViewModel at the
 * matching view model from the controller base class. The constructor subscribes to tree-selection
 * events. On each real selection change, the handler first has the attached view settle any
 * pending edits, then stores the new type and swaps the view model. Apply and Cancel are exposed
 * as lazily created relay commands over the controller's execute and can-execute methods, so the
 * view and its bindings share one instance of each.
 */
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class ModulePropertiesPresenter : ModulePropertiesController, IBasePresenter
    {
        #region Fields
        /// <summary>
        /// Written only through SelectedPropertiesTreeItemType, which raises the change
        /// notification. UpdateViewModelAccordingToSelectedType reads this field directly.
        /// </summary>
        private PropertiesTreeItemType _selectedPropertiesTreeItemType;
        private ICommand _applyCommand;
        private ICommand _cancelAllCommand;
        #endregion

        #region Public properties

        #region Observer properties
        public PropertiesTreeItemType SelectedPropertiesTreeItemType
        {
            get { return _selectedPropertiesTreeItemType; }
            set
            {
                _selectedPropertiesTreeItemType = value;
                RaisePropertyChanged("SelectedPropertiesTreeItemType");
            }
        }
        #endregion Observer properties

        public ICommand ApplyCommand
        {
            get
            {
                if (_applyCommand == null)
                {
                    // Built on first access and then cached, so AskApplyChanges in the view and
                    // the XAML bindings query the same command object.
                    _applyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute);
                }

                return _applyCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelAllCommand == null)
                {
                    // Cached like ApplyCommand; the backing field name differs from the property
                    // name but refers to the same command.
                    _cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute);
                }

                return _cancelAllCommand;
            }
        }

        #endregion

        #region Constructors

        public ModulePropertiesPresenter()
        {
            // Delivered on the UI thread because the handler may open a modal dialog through the
            // attached view.
            PresenterHelper.Suscribe<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(
                OnPropertiesTreeSelectionChanged, ThreadOption.UIThread);
        }

        #endregion

        #region Event Handler
        private void OnPropertiesTreeSelectionChanged(PropertiesTreeSelectionChangeEventArgs args)
        {
            // A None selection is ignored, so the current view model and selected type stay as
            // they were.
            if (args.PropertiesTreeItemType == PropertiesTreeItemType.None)
            {
                return;
            }

            //if user made change to view's current Type and try select another type, ask it if he wants to save or not.
            if (CancelCommandCanExecute() && AttachedView != null)
            {
                // Runs before the type changes, so pending edits are applied or reverted against
                // the view model that is still current.
                AttachedView.AskApplyChanges();
            }

            //Update current Viewmodel according to Selected type information.
            SelectedPropertiesTreeItemType = args.PropertiesTreeItemType;
            // Must follow the property assignment, because the switch reads the backing field that
            // the assignment just set.
            UpdateViewModelAccordingToSelectedType();
        }
        #endregion Event Handler

        #region public methods
        /// <summary>
        /// Maps each known tree type to its view model. None leaves CurrentPropertiesViewModel
        /// unchanged, and any other enum value throws.
        /// </summary>
        public void UpdateViewModelAccordingToSelectedType()
        {
            switch (_selectedPropertiesTreeItemType)
            {
                case PropertiesTreeItemType.UserInformations:
                    CurrentPropertiesViewModel = UserInformationsViewModel;
                    break;
                case PropertiesTreeItemType.CompanyInformations:
                    CurrentPropertiesViewModel = CompanyInformationsViewModel;
                    break;
                case PropertiesTreeItemType.ProjectInformations:
                    CurrentPropertiesViewModel = ProjectInformationsViewModel;
                    break;
                case PropertiesTreeItemType.ProjectProtection:
                    CurrentPropertiesViewModel = ProjectProtectionViewModel;
                    break;
                case PropertiesTreeItemType.ApplicationProtection:
                    CurrentPropertiesViewModel = ApplicationProtectionViewModel;
                    break;
                case PropertiesTreeItemType.None:
                    break;
                default:
                    // Reached only by a PropertiesTreeItemType value with no case above.
                    throw new System.ArgumentOutOfRangeException();
            }
            
        }
        #endregion public methods
    }
}
