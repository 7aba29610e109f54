using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// A page of the system settings: it edits a copy of one group of settings until Apply.
    /// </summary>
    public class SettingsViewModel<T> where T : EntityBase, new()
    {
        private readonly T _settings;

        public SettingsViewModel(T settings)
        {
            this._settings = settings;
            this.Values = new T();
            this.Values.CopyValuesFrom(settings);
        }

        /// <summary>
        /// Gets the values being edited.
        /// </summary>
        public T Values { get; private set; }

        public bool IsModified
        {
            get { return !this.Values.HasSameValues(this._settings); }
        }

        public void Apply()
        {
            this._settings.CopyValuesFrom(this.Values);
        }

        public void Cancel()
        {
            this.Values.CopyValuesFrom(this._settings);
        }
    }

    /// <summary>
    /// Controller of the system settings: the general, ladder editor and configuration pages of
    /// <see cref="SystemSettingsStore.Current"/>, applied to the store and saved, or cancelled.
    /// </summary>
    public class SystemSettingsController : BaseController<ISystemSettingsView>
    {
        private object _currentSystemSettingsViewModel;

        public SystemSettingsController()
        {
            var store = SystemSettingsStore.Current;
            this.GeneralSettingsViewModel = new SettingsViewModel<GeneralSettings>(store.General);
            this.LadderEditorSettingsViewModel = new SettingsViewModel<LadderEditorSettings>(store.LadderEditor);
            this.ConfigurationSettingsViewModel = new SettingsViewModel<ConfigurationSettings>(store.Configuration);
        }

        public SettingsViewModel<GeneralSettings> GeneralSettingsViewModel { get; private set; }

        public SettingsViewModel<LadderEditorSettings> LadderEditorSettingsViewModel { get; private set; }

        public SettingsViewModel<ConfigurationSettings> ConfigurationSettingsViewModel { get; private set; }

        /// <summary>
        /// Gets the activation page; its settings are set in the controller, so it edits nothing here.
        /// </summary>
        public object ActivationSettingsViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the page shown.
        /// </summary>
        public object CurrentSystemSettingsViewModel
        {
            get { return this._currentSystemSettingsViewModel; }
            set
            {
                this._currentSystemSettingsViewModel = value;
                this.RaisePropertyChanged("CurrentSystemSettingsViewModel");
            }
        }

        /// <summary>
        /// Gets or sets the program workspace, whose open POUs are drawn again with a new column count.
        /// </summary>
        public IProgramWorkspaceController ProgramWorkspaceController { get; set; }

        /// <summary>
        /// Gets whether the ladder editor's column count may be applied, by the rule of the ladder's own
        /// command: at least 2 columns (one for a contact, one for the coils), and every rung of the current
        /// project fits in them (<see cref="RungController.FitsColumnCount"/>).
        /// </summary>
        public bool IsColumnCountValid
        {
            get
            {
                var count = this.LadderEditorSettingsViewModel.Values.ColumnCount;
                return count >= 2 && ProjectRungs().All(r => RungController.FitsColumnCount(r.LadderEntities, count));
            }
        }

        /// <summary>
        /// Stores the changed settings and saves them; a new column count moves the rungs' outputs to the
        /// last column, as the ladder's command does.
        /// </summary>
        protected void ApplyCommandExecute()
        {
            var count = this.LadderEditorSettingsViewModel.Values.ColumnCount;
            if (count != SystemSettingsStore.Current.LadderEditor.ColumnCount)
            {
                foreach (var rung in ProjectRungs())
                {
                    RungController.FitColumnCount(rung.LadderEntities, count);
                }
            }

            this.GeneralSettingsViewModel.Apply();
            this.LadderEditorSettingsViewModel.Apply();
            this.ConfigurationSettingsViewModel.Apply();
            SystemSettingsStore.Current.Save();
            if (this.ProgramWorkspaceController != null)
            {
                foreach (var rung in this.ProgramWorkspaceController.PouControllers.OfType<IlLadderController>().SelectMany(p => p.Rungs))
                {
                    rung.OnColumnCountChanged();
                }
            }
        }

        /// <summary>
        /// Tells whether a page holds changes.
        /// </summary>
        protected bool ApplyCommandCanExecute()
        {
            return this.IsModified && this.IsColumnCountValid;
        }

        /// <summary>
        /// Puts back the stored settings.
        /// </summary>
        protected void CancelCommandExecute()
        {
            this.GeneralSettingsViewModel.Cancel();
            this.LadderEditorSettingsViewModel.Cancel();
            this.ConfigurationSettingsViewModel.Cancel();
        }

        protected bool CancelCommandCanExecute()
        {
            return this.IsModified;
        }

        private bool IsModified
        {
            get
            {
                return this.GeneralSettingsViewModel.IsModified || this.LadderEditorSettingsViewModel.IsModified
                    || this.ConfigurationSettingsViewModel.IsModified;
            }
        }

        private static IEnumerable<RungEntity> ProjectRungs()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            return project == null ? Enumerable.Empty<RungEntity>() : RungLocation.AllRungs(project.SoftwareConfiguration).Select(l => l.Rung);
        }
    }
}
