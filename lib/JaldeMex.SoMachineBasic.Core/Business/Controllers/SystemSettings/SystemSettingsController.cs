using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;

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
        /// Stores the changed settings and saves them.
        /// </summary>
        protected void ApplyCommandExecute()
        {
            this.GeneralSettingsViewModel.Apply();
            this.LadderEditorSettingsViewModel.Apply();
            this.ConfigurationSettingsViewModel.Apply();
            SystemSettingsStore.Current.Save();
        }

        /// <summary>
        /// Tells whether a page holds changes.
        /// </summary>
        protected bool ApplyCommandCanExecute()
        {
            return this.GeneralSettingsViewModel.IsModified || this.LadderEditorSettingsViewModel.IsModified
                || this.ConfigurationSettingsViewModel.IsModified;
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
            return this.ApplyCommandCanExecute();
        }
    }
}
