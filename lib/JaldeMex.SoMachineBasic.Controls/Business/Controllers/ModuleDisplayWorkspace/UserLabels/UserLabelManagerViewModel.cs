using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Win32;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// The user labels of the display application: its languages, the language selected in the page
    /// list (whose texts the editor shows), and the import and export of the translations.
    /// </summary>
    public class UserLabelManagerViewModel : ViewModelBase
    {
        private static UserLabelManagerViewModel _instance;
        private DisplayUserLabelsConfiguration _configuration = new DisplayUserLabelsConfiguration();
        private UserLabelLanguageViewModel _selectedLanguage;

        private UserLabelManagerViewModel()
        {
            this.Languages = new Dictionary<UserLabelLanguageCode, UserLabelLanguageViewModel>();
            this.Items = new ObservableCollection<UserLabelTranslationItemViewModel>();
            this.AddLabelCommand = new RelayCommand(this.AddLabel, () => !string.IsNullOrWhiteSpace(this.NewLabelKey));
            this.RemoveLabelCommand = new RelayCommand(this.RemoveLabel, () => this.SelectedItem != null);
        }

        /// <summary>Gets the labels with their texts.</summary>
        public ObservableCollection<UserLabelTranslationItemViewModel> Items { get; private set; }

        /// <summary>Gets the languages the application carries, in code order.</summary>
        public UserLabelLanguageViewModel[] ActivatedLanguages
        {
            get { return this.Languages.Values.Where(language => language.IsActivated).OrderBy(language => language.Code).ToArray(); }
        }

        /// <summary>Gets or sets the key of the label to add.</summary>
        public string NewLabelKey { get; set; }

        /// <summary>Gets or sets the label selected in the list.</summary>
        public UserLabelTranslationItemViewModel SelectedItem { get; set; }

        /// <summary>Gets the command that adds a label of the key <see cref="NewLabelKey"/>.</summary>
        public ICommand AddLabelCommand { get; private set; }

        /// <summary>Gets the command that removes the selected label.</summary>
        public ICommand RemoveLabelCommand { get; private set; }

        private void AddLabel()
        {
            var label = this._configuration.AddLabel(this.NewLabelKey.Trim());
            if (label == null)
            {
                return;
            }

            this.Items.Add(new UserLabelTranslationItemViewModel(label));
            this.NewLabelKey = string.Empty;
            OnPropertyChanged("NewLabelKey");
            OnPropertyChanged("CurrentLanguagePairs");
        }

        private void RemoveLabel()
        {
            this._configuration.Labels.RemoveAll(label => label.Key == this.SelectedItem.Key);
            this.Items.Remove(this.SelectedItem);
            OnPropertyChanged("CurrentLanguagePairs");
        }

        /// <summary>Gets the one manager.</summary>
        public static UserLabelManagerViewModel Instance
        {
            get { return _instance ?? (_instance = new UserLabelManagerViewModel()); }
        }

        /// <summary>Gets the languages by code.</summary>
        public Dictionary<UserLabelLanguageCode, UserLabelLanguageViewModel> Languages { get; private set; }

        /// <summary>Gets or sets the language selected in the page list, or null.</summary>
        public UserLabelLanguageViewModel SelectedLanguage
        {
            get { return this._selectedLanguage; }
            set
            {
                this._selectedLanguage = value;
                OnPropertyChanged("SelectedLanguage");
                OnPropertyChanged("SelectedResolveLanguage");
                OnPropertyChanged("CurrentLanguagePairs");
            }
        }

        /// <summary>Gets the language in which the editor resolves the labels, or null.</summary>
        public UserLabelLanguageViewModel SelectedResolveLanguage
        {
            get { return this._selectedLanguage; }
        }

        /// <summary>
        /// Gets each label's key with its text in the selected language (the key itself without one).
        /// </summary>
        public List<KeyValuePair<string, string>> CurrentLanguagePairs
        {
            get
            {
                return this._configuration.Labels.Select(label => new UserLabelTranslationItemViewModel(label))
                    .Select(item => new KeyValuePair<string, string>(item.Key, this._selectedLanguage == null ? item.Key : item[this._selectedLanguage.Code]))
                    .ToList();
            }
        }

        /// <summary>
        /// Finds the label of a key, or null.
        /// </summary>
        public UserLabelTranslationItemViewModel FindTranslationItemFromKey(string key)
        {
            var label = this._configuration.FindLabel(key);
            return label == null ? null : new UserLabelTranslationItemViewModel(label);
        }

        /// <summary>
        /// Takes the user labels of a project; its activated languages are published (the page list's nodes), and the
        /// former project's languages it does not carry are published as deactivated.
        /// </summary>
        public void LoadModel(DisplayUserLabelsConfiguration configuration)
        {
            var formerCodes = this.ActivatedLanguages.Select(language => language.Code).ToList();
            this._configuration = configuration;
            this.Languages = configuration.Languages.ToDictionary(language => language.Code, language => new UserLabelLanguageViewModel(language));
            foreach (var language in this.Languages.Values)
            {
                language.PropertyChanged += (sender, e) => OnPropertyChanged("ActivatedLanguages");
                if (language.IsActivated)
                {
                    PresenterHelper.Publish<UserLabelLanguageActivated, UserLabelLanguageActivatedEventArgs>(new UserLabelLanguageActivatedEventArgs(language));
                }
                else if (formerCodes.Contains(language.Code))
                {
                    PresenterHelper.Publish<UserLabelLanguageDeactivated, UserLabelLanguageDeactivatedEventArgs>(new UserLabelLanguageDeactivatedEventArgs(language));
                }
            }

            this.Items.Clear();
            configuration.Labels.ForEach(label => this.Items.Add(new UserLabelTranslationItemViewModel(label)));
            this.SelectedLanguage = null;
            OnPropertyChanged("Languages");
            OnPropertyChanged("ActivatedLanguages");
        }

        /// <summary>
        /// Takes again the user labels of the project file, keeping the selected language.
        /// </summary>
        public void Update(DisplayUserLabelsConfiguration configuration)
        {
            var selectedCode = this._selectedLanguage == null ? (UserLabelLanguageCode?)null : this._selectedLanguage.Code;
            this.LoadModel(configuration);
            if (selectedCode.HasValue && this.Languages.ContainsKey(selectedCode.Value))
            {
                this.SelectedLanguage = this.Languages[selectedCode.Value];
            }
        }

        /// <summary>
        /// Reads the translations of the languages given from a file the user picks.
        /// </summary>
        public void ImportTranslations(ImportExportFormat format, UserLabelLanguageCode[] languageCodes)
        {
            var dialog = new OpenFileDialog { Filter = FilterOf(format) };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            using (var stream = File.OpenRead(dialog.FileName))
            {
                UserLabelsTranslationsFile.Import(this._configuration, format, languageCodes, stream);
            }

            this.Update(this._configuration);
        }

        /// <summary>
        /// Writes the translations of the languages given to a file the user picks.
        /// </summary>
        public void ExportTranslations(ImportExportFormat format, UserLabelLanguageCode[] languageCodes)
        {
            var dialog = new SaveFileDialog { Filter = FilterOf(format) };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            using (var stream = File.Create(dialog.FileName))
            {
                UserLabelsTranslationsFile.Export(this._configuration, format, languageCodes, stream);
            }
        }

        private static string FilterOf(ImportExportFormat format)
        {
            return format == ImportExportFormat.Xml ? "XML (*.xml)|*.xml" : "Excel (*.xlsx)|*.xlsx";
        }
    }
}
