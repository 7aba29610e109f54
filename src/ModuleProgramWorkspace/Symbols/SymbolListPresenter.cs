/*
 * Exposes the symbol list's actions as bindable commands on top of the inherited
 * SymbolListController, which supplies every execute and can-execute method these commands wrap.
 * Each command is built on the first read of its property and cached in a backing field, so later
 * reads return the same instance. The constructor finds the shared program workspace controller,
 * forwards cross-reference requests to it, and subscribes to two events on the UI thread. Tree
 * selection changes can prompt the view about pending mapping edits, and workspace view changes
 * select and scroll to the symbol whose address matches the cross-reference target.
 */
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    public class SymbolListPresenter : SymbolListController
    {
        #region Fields

        /// <summary>
        /// Backing fields for the command properties below; each stays null until its property is
        /// first read, then keeps the command created at that time.
        /// </summary>
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _showImportSymbols;
        private ICommand _showExportSymbols;
        private ICommand _addCustomSymbolCommand;
        private ICommand _dissociateSymbolCommand;
        private ICommand _searchAddressCommand;
        private ICommand _searchSymbolCommand;
        private ICommand _chooseExportDirectoryCommand;
        private ICommand _chooseImportFilePathCommand;
        private ICommand _closeCommand;
        private ICommand _exportCommand;
        private ICommand _importCommand;
        private ICommand _reportCommand;
        private RelayCommand _searchCrossRefFromGridsCommand;

        #endregion

        #region Properties

        public ICommand ApplyAllCommand
        {
            // The null-coalescing assignment creates the RelayCommand only when the field is null
            // and stores it, so bindings that read the property repeatedly all get one command
            // object.
            get { return this._applyAllCommand ?? (this._applyAllCommand = new RelayCommand(this.ApplyAllCommandExecute, ApplyAllCommandCanExecute)); }
        }

        public ICommand CancelAllCommand
        {
            get { return this._cancelAllCommand ?? (this._cancelAllCommand = new RelayCommand(this.CancelAllCommandExecute, CancelAllCommandCanExecute)); }
        }


        public ICommand DissociateSymbolCommand
        {
            get { return this._dissociateSymbolCommand ?? (this._dissociateSymbolCommand = new RelayCommand(this.DissociateSymbolCommandExecute, DissociateSymbolCommandCanExecute)); }
        }

        public ICommand AddCustomSymbolCommand
        {
            get { return this._addCustomSymbolCommand ?? (this._addCustomSymbolCommand = new RelayCommand(this.AddCustomSymbolCommandExecute, AddCustomSymbolCommandCanExecute)); }
        }

        public ICommand SearchAddressCommand
        {
            get { return this._searchAddressCommand ?? (this._searchAddressCommand = new RelayCommand(this.SearchAddressCommandExecute, SearchAddressCommandCanExecute)); }
        }

        public ICommand SearchSymbolCommand
        {
            get { return this._searchSymbolCommand ?? (this._searchSymbolCommand = new RelayCommand(this.SearchSymbolCommandExecute, SearchSymbolCommandCanExecute)); }
        }

        public ICommand ShowImportSymbolsCommand
        {
            get { return this._showImportSymbols ?? (this._showImportSymbols = new RelayCommand(this.ShowImportSymbolsCommandExecute, ShowImportSymbolsCommandCanExecute)); }
        }

        public ICommand ShowExportSymbolsCommand
        {
            get { return this._showExportSymbols ?? (this._showExportSymbols = new RelayCommand(this.ShowExportSymbolsCommandExecute, ShowExportSymbolsCommandCanExecute)); }
        }

        public ICommand CloseCommand
        {
            get
            {
                return this._closeCommand ??
                       (this._closeCommand = new RelayCommand(this.CloseCommandExecute, CloseCommandCanExecute));
            }
        }

        public ICommand ChooseExportDirectoryCommand
        {
            get
            {
                return this._chooseExportDirectoryCommand ??
                       (this._chooseExportDirectoryCommand =
                        new RelayCommand(this.ChooseExportDirectoryCommandExecute,
                                         ChooseExportDirectoryCommandCanExecute));
            }
        }

        public ICommand ChooseImportFilePathCommand
        {
            get
            {
                return this._chooseImportFilePathCommand ??
                       (this._chooseImportFilePathCommand =
                        new RelayCommand(this.ChooseImportFilePathCommandExecute,
                                         ChooseImportFilePathCommandCanExecute));
            }
        }


        public ICommand ExportCommand
        {
            get
            {
                return this._exportCommand ??
                       (this._exportCommand = new RelayCommand(this.ExportCommandExecute, ExportCommandCanExecute));
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                return this._importCommand ??
                       (this._importCommand = new RelayCommand(this.ImportCommandExecute, ImportCommandCanExecute));
            }
        }

        public ICommand ReportCommand
        {
            get
            {
                return this._reportCommand ??
                       (this._reportCommand = new RelayCommand(this.ReportCommandExecute, ReportCommandCanExecute));
            }
        }

        public ICommand SearchCrossRefFromGridsCommand
        {
            get
            {
                // An explicit null check with the same lazy, cached creation as the ?? form used
                // by the other command properties.
                if (this._searchCrossRefFromGridsCommand == null)
                {
                    this._searchCrossRefFromGridsCommand = new RelayCommand(this.ShowCrossRefFromGridsCommandExecute,
                                                                            this
                                                                                .
                                                                                ShowCrossRefFromGridsCommandCanExecute);
                }

                return this._searchCrossRefFromGridsCommand;
            }
        }

        #endregion

        public SymbolListPresenter()
        {
            // The registered IProgramWorkspaceController must be a ProgramWorkspaceController: for
            // any other type the as cast leaves this property null, and the cross-reference
            // handler below then has no controller to call.
            ProgramWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspaceController;
            // The lambda reads ProgramWorkspaceController when the event fires, not when it is
            // subscribed, and passes the requested element on to the workspace controller.
            CrossReferencesRequested += (s, e) => ProgramWorkspaceController.ShowCrossRefFromGridsCommandExecute(e.Element);
            // ThreadOption.UIThread delivers both handlers on the UI thread, where they change the
            // bound selection and call into the attached view.
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(OnDataTreeSelectionChanged, ThreadOption.UIThread);
            // This event carries the same argument type as the tree selection event, so the
            // handler below reads the item type and selected object in the same way.
            PresenterHelper.Suscribe<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(OnViewChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Acts only when the workspace switches to a cross-reference view and names a target. For
        /// example, if SelectedViewModelObject is "A" and two symbols have Address "A", the first
        /// in list order is selected; items with no BaseObject are skipped. With no match the
        /// selection is set to null and nothing is scrolled.
        /// </summary>
        private void OnViewChanged(ProgramTreeSelectionChangeEventArgs obj)
        {
            if (obj.ProgramTreeItemType == ProgramTreeItemType.CrossReference && !string.IsNullOrEmpty(obj.SelectedViewModelObject))
            {
                this.SelectedSymbolItemViewModel = this.SymbolListItemViewModels.FirstOrDefault(s => s.BaseObject != null && s.BaseObject.Address == obj.SelectedViewModelObject);

                // Scrolling requires the attached view to be an IProgramDataPropertiesView; the
                // cast throws if it is not, and it is reached only when a match was found.
                if (this.SelectedSymbolItemViewModel != null)
                    ((IProgramDataPropertiesView)this.AttachedView).BringItemIntoView(this.SelectedSymbolItemViewModel);
            }
        }

        /// <summary>
        /// Uses the Apply All command's can-execute result as the condition. When it is true and a
        /// view is attached, the view is asked about applying mapping changes. Otherwise, including
        /// when no view is attached, the tree selection change is ignored here.
        /// </summary>
        private void OnDataTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs obj)
        {
            if (ApplyAllCommandCanExecute())
            {
                if (AttachedView != null)
                    AttachedView.AskApplyMappingChanges();
            }
        }
    }
}
