using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// A language of the user labels as the page list and the editor show it; activating or
    /// deactivating it is published so that the page list adds or removes its node.
    /// </summary>
    public class UserLabelLanguageViewModel : ViewModelBase
    {
        private readonly UserLabelLanguage _language;

        /// <summary>
        /// Initializes a new instance over a language of the project.
        /// </summary>
        public UserLabelLanguageViewModel(UserLabelLanguage language)
        {
            this._language = language;
        }

        /// <summary>Gets the language code.</summary>
        public UserLabelLanguageCode Code
        {
            get { return this._language.Code; }
        }

        /// <summary>Gets or sets the name shown for the language.</summary>
        /// <summary>
        /// Gets the short code shown beside the language: its two-letter ISO code.
        /// </summary>
        public string VisibleCode
        {
            get
            {
                var culture = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures)
                    .FirstOrDefault(c => c.EnglishName == this.Code.ToString());
                return (culture != null ? culture.TwoLetterISOLanguageName : this.Code.ToString().Substring(0, 2)).ToUpperInvariant();
            }
        }

        /// <summary>
        /// Gets the full name of the language: the language and, when the user renamed it, that name.
        /// </summary>
        public string FullName
        {
            get { return this.Name == this.Code.ToString() || string.IsNullOrEmpty(this.Name) ? this.Code.ToString() : string.Format("{0} ({1})", this.Code, this.Name); }
        }

        public string Name
        {
            get { return this._language.Name; }
            set
            {
                if (this._language.Name == value)
                {
                    return;
                }

                this._language.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>Gets or sets a value indicating whether the application carries the language.</summary>
        public bool IsActivated
        {
            get { return this._language.IsActivated; }
            set
            {
                if (this._language.IsActivated == value)
                {
                    return;
                }

                this._language.IsActivated = value;
                OnPropertyChanged("IsActivated");
                if (value)
                {
                    PresenterHelper.Publish<UserLabelLanguageActivated, UserLabelLanguageActivatedEventArgs>(new UserLabelLanguageActivatedEventArgs(this));
                }
                else
                {
                    PresenterHelper.Publish<UserLabelLanguageDeactivated, UserLabelLanguageDeactivatedEventArgs>(new UserLabelLanguageDeactivatedEventArgs(this));
                }
            }
        }
    }
}
