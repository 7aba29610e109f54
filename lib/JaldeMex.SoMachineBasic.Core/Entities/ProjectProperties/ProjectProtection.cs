using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The password that protects the project. When the password does not check the case it is
    /// kept in upper case, so that the lock compares the upper-cased entry with it.
    /// </summary>
    public class ProjectProtection : EntityBase
    {
        /// <summary>
        /// The shortest password accepted.
        /// </summary>
        public const int MinPasswordLength = 1;

        /// <summary>
        /// The longest password accepted.
        /// </summary>
        public const int MaxPasswordLength = 32;

        private string _password;
        private bool _checkCase;

        /// <summary>
        /// Gets or sets the password, empty when the project is not protected.
        /// </summary>
        public string Password
        {
            get { return this._password; }
            set { this.SetValue(ref this._password, value, "Password"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the password is case sensitive.
        /// </summary>
        public bool CheckCase
        {
            get { return this._checkCase; }
            set { this.SetValue(ref this._checkCase, value, "CheckCase"); }
        }

        /// <summary>
        /// Gets a value indicating whether the project is protected.
        /// </summary>
        public bool IsProtected
        {
            get { return !string.IsNullOrEmpty(this._password); }
        }

        /// <summary>
        /// Protects the project with a password.
        /// </summary>
        public void SetPassword(string password, bool checkCase)
        {
            this.CheckCase = checkCase;
            this.Password = checkCase ? password : password.ToUpper(CultureInfo.CurrentCulture);
            this.RaisePropertyChanged("IsProtected");
        }

        /// <summary>
        /// Removes the protection.
        /// </summary>
        public void RemovePassword()
        {
            this.Password = string.Empty;
            this.RaisePropertyChanged("IsProtected");
        }

        /// <summary>
        /// Tells whether an entry is the password: the entry is upper-cased when the case is not checked.
        /// </summary>
        public bool IsPassword(string text)
        {
            if (!this.IsProtected || text == null)
            {
                return false;
            }
            return (this.CheckCase ? text : text.ToUpper(CultureInfo.CurrentCulture)).Equals(this.Password);
        }
    }

    /// <summary>
    /// The protection of the application in the controller: write access only, with a password.
    /// </summary>
    public class ApplicationProtection : EntityBase
    {
        private bool _isEnabled;
        private string _password;

        /// <summary>
        /// Gets or sets a value indicating whether the application is protected.
        /// </summary>
        public bool IsEnabled
        {
            get { return this._isEnabled; }
            set { this.SetValue(ref this._isEnabled, value, "IsEnabled"); }
        }

        /// <summary>
        /// Gets or sets the controller password of the application.
        /// </summary>
        public string Password
        {
            get { return this._password; }
            set { this.SetValue(ref this._password, value, "Password"); }
        }
    }
}
