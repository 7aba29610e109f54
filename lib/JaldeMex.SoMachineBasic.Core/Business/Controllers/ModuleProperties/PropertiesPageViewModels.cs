using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// One page of the project properties: it edits a copy of its values until Apply.
    /// </summary>
    public abstract class PropertiesPageViewModel : EntityBase
    {
        /// <summary>
        /// Gets a value indicating whether the page holds changes not applied.
        /// </summary>
        public abstract bool IsModified { get; }

        /// <summary>
        /// Stores the changes in the project; false when the view was told why they were refused.
        /// </summary>
        public abstract bool Apply(IModulePropertiesView view);

        /// <summary>
        /// Puts back the values of the project.
        /// </summary>
        public abstract void Cancel();
    }

    /// <summary>
    /// A page whose values are the plain properties of one object of the project.
    /// </summary>
    public class InformationsViewModel<T> : PropertiesPageViewModel where T : EntityBase, new()
    {
        private readonly T _entity;

        public InformationsViewModel(T entity)
        {
            this._entity = entity;
            this.Values = new T();
            this.Values.CopyValuesFrom(entity);
        }

        /// <summary>
        /// Gets the values being edited.
        /// </summary>
        public T Values { get; private set; }

        public override bool IsModified
        {
            get { return !this.Values.HasSameValues(this._entity); }
        }

        public override bool Apply(IModulePropertiesView view)
        {
            this._entity.CopyValuesFrom(this.Values);
            return true;
        }

        public override void Cancel()
        {
            this.Values.CopyValuesFrom(this._entity);
        }
    }

    /// <summary>
    /// The application protection page: enabling it needs a password.
    /// </summary>
    public class ApplicationProtectionViewModel : InformationsViewModel<ApplicationProtection>
    {
        public ApplicationProtectionViewModel(ApplicationProtection entity) : base(entity)
        {
        }

        public override bool Apply(IModulePropertiesView view)
        {
            if (this.Values.IsEnabled && string.IsNullOrEmpty(this.Values.Password))
            {
                if (view != null)
                {
                    view.AlertApplicationNotProtected();
                }
                return false;
            }
            return base.Apply(view);
        }
    }

    /// <summary>
    /// The project protection page: set a password with its confirmation, or remove it by
    /// entering it again.
    /// </summary>
    public class ProjectProtectionViewModel : PropertiesPageViewModel
    {
        private readonly ProjectProtection _protection;
        private string _password;
        private string _confirmPassword;
        private string _passwordToDelete;
        private bool _checkCase;

        public ProjectProtectionViewModel(ProjectProtection protection)
        {
            this._protection = protection;
            this.Cancel();
        }

        /// <summary>
        /// Gets the protection of the project.
        /// </summary>
        public ProjectProtection Protection
        {
            get { return this._protection; }
        }

        public string Password
        {
            get { return this._password; }
            set { this.SetValue(ref this._password, value, "Password"); }
        }

        public string ConfirmPassword
        {
            get { return this._confirmPassword; }
            set { this.SetValue(ref this._confirmPassword, value, "ConfirmPassword"); }
        }

        public string PasswordToDelete
        {
            get { return this._passwordToDelete; }
            set { this.SetValue(ref this._passwordToDelete, value, "PasswordToDelete"); }
        }

        public bool CheckCase
        {
            get { return this._checkCase; }
            set { this.SetValue(ref this._checkCase, value, "CheckCase"); }
        }

        public override bool IsModified
        {
            get
            {
                return !string.IsNullOrEmpty(this._password) || !string.IsNullOrEmpty(this._confirmPassword)
                    || !string.IsNullOrEmpty(this._passwordToDelete);
            }
        }

        public override bool Apply(IModulePropertiesView view)
        {
            if (!string.IsNullOrEmpty(this._passwordToDelete))
            {
                if (!this._protection.IsPassword(this._passwordToDelete))
                {
                    view.AlertBadPasswordExpression(ProjectProtection.MinPasswordLength, ProjectProtection.MaxPasswordLength);
                    return false;
                }
                this._protection.RemovePassword();
            }
            else
            {
                var password = this._password ?? string.Empty;
                if (password.Length < ProjectProtection.MinPasswordLength || password.Length > ProjectProtection.MaxPasswordLength)
                {
                    view.AlertBadPasswordExpression(ProjectProtection.MinPasswordLength, ProjectProtection.MaxPasswordLength);
                    return false;
                }
                if (password != this._confirmPassword)
                {
                    view.AlertBadPasswordConfirmation();
                    return false;
                }
                this._protection.SetPassword(password, this._checkCase);
            }
            this.Cancel();
            return true;
        }

        public override void Cancel()
        {
            this.Password = null;
            this.ConfirmPassword = null;
            this.PasswordToDelete = null;
            this.CheckCase = this._protection.CheckCase;
        }
    }
}
