using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Presenter of the object configuration host: it shows the grid of the kind of object chosen
    /// among the program tree's tools, until the program workspace presenter shows the grids itself.
    /// </summary>
    public class MappingHostPresenter : MappingController
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingHostPresenter"/> class, listening to the
        /// program tree's selection.
        /// </summary>
        public MappingHostPresenter()
        {
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(this.OnProgramTreeSelectionChange, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);
        }

        /// <summary>
        /// Gets the command that applies the edits of the grid.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get { return this._applyAllCommand ?? (this._applyAllCommand = new RelayCommand(() => this.ApplyAll())); }
        }

        /// <summary>
        /// Gets the command that cancels the edits of the grid.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get { return this._cancelAllCommand ?? (this._cancelAllCommand = new RelayCommand(this.CancelAll)); }
        }

        private void OnProgramTreeSelectionChange(ProgramTreeSelectionChangeEventArgs e)
        {
            this.SelectedMappingType = e.ProgramTreeItemType;
        }
    }
}
