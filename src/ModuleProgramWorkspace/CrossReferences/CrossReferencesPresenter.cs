using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.BusinessCatalog;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramDefinition.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Presenters.WindowManager;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.Keys;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Services;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences
{
    public class CrossReferencesPresenter : CrossReferencesController
    {
        #region Private members

        private ICommand _searchCommand;
        private ICommand _replaceCommand;

        #endregion

        #region Public properties

        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchCommandExecute, SearchCommandCanExecute));
            }
        }

        public ICommand ReplaceCommand
        {
            get
            {
                return _replaceCommand ?? (_replaceCommand = new RelayCommand(ReplaceCommandExecute, ReplaceCommandCanExecute));
            }
        }


        #endregion
    }

}
