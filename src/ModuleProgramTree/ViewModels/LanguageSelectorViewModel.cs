namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    using System.Collections.Generic;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
    
    /// <summary>
    /// View model for language selection. Returns a list of enabled languages and a selected language.
    /// </summary>
    public class LanguageSelectorViewModel : ViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Available languages.
        /// </summary>
        private readonly List<LanguageType> _languages;

        /// <summary>
        /// Selected language.
        /// </summary>
        private LanguageType _selectedLanguage;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        public LanguageType SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                OnPropertyChanged("SelectedLanguage");
            }
        }

        /// <summary>
        /// Gets the list of available languages.
        /// </summary>
        public List<LanguageType> Languages
        {
            get
            {
                return _languages;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageSelectorViewModel"/> class.
        /// </summary>
        public LanguageSelectorViewModel()
        {
            _languages = new List<LanguageType> {LanguageType.LD, LanguageType.ST, LanguageType.FBD};
            _selectedLanguage = _languages[0];
        }
        #endregion
    }
}
