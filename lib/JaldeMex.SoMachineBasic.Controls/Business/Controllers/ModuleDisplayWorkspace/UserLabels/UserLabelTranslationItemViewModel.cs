using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// A user label and its texts, one per language; a language without a text shows the key.
    /// </summary>
    public class UserLabelTranslationItemViewModel : ViewModelBase
    {
        private readonly UserLabel _label;

        /// <summary>
        /// Initializes a new instance over a label of the project.
        /// </summary>
        public UserLabelTranslationItemViewModel(UserLabel label)
        {
            this._label = label;
        }

        /// <summary>Gets the key of the label.</summary>
        public string Key
        {
            get { return this._label.Key; }
        }

        /// <summary>
        /// Gets or sets the text of the label in a language.
        /// </summary>
        public string this[UserLabelLanguageCode code]
        {
            get
            {
                string text;
                return this._label.Translations.TryGetValue(code, out text) && !string.IsNullOrEmpty(text) ? text : this._label.Key;
            }

            set
            {
                this._label.Translations[code] = value;
                OnPropertyChanged("Item[]");
            }
        }
    }
}
