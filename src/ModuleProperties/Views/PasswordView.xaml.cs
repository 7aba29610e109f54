/*
 * Shows a password box inside a popup and hands back what the user typed, along with the project
 * protection data the caller supplied, through the IPasswordView interface. The caller sets
 * PopupContainer and Protection before showing the view. Unlock or Cancel then records the outcome
 * in Unlocked and closes the popup, after which GetUserPassword and Unlocked can be read.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    #region References

    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
      
    #endregion

    /// <summary>
    /// Password view code behind class.
    /// </summary>
    public partial class PasswordView : UserControl, Business.Controllers.ModuleProperties.IPasswordView
    {
        #region Class members

        /// <summary>
        /// Popup that hosts this view; it is only written through the setter and used to close the
        /// window, so it may stay null and closing is then skipped.
        /// </summary>
        private PopupWindows _popupContainer;
        private ProjectProtection _protection;
        private bool _unlocked;

        #endregion

        #region Constructor

        public PasswordView()
        {
            InitializeComponent();

            // Focus goes to the box once the view has loaded, so the user can type without
            // clicking first.
            Loaded += (sender, args) => this.Password.Focus();
        }

        #endregion
        
        #region Properties imlementation

        public PopupWindows PopupContainer
        {
            set 
            {
                this._popupContainer = value;
            }
        }

        public ProjectProtection Protection
        {
            get { return _protection; }
            set { _protection = value; }
        }

        public bool Unlocked
        {
            get { return _unlocked; }
        }

        #endregion

        #region Methods

        public void Unlock()
        {
            // The flag is set before closing, so the result is in place whenever the popup closes;
            // without a popup the flag is still recorded.
            this._unlocked = true;
            if (null != this._popupContainer)
            {
                this._popupContainer.Close();
            }
        }

        public void Cancel()
        {
            this._unlocked = false;
            if (null != this._popupContainer)
            {
                this._popupContainer.Close();
            }
        }

        /// <summary>
        /// Returns the user password.
        /// </summary>
        /// <returns>User password.</returns>
        public string GetUserPassword()
        {
            // Reads the typed text as a plain string, which is empty if nothing was entered.
            return Password.Password;
        }

        /// <summary>
        /// Returns the device protection information.
        /// </summary>
        /// <returns>The device protection information.</returns>
        public ProjectProtection GetDeviceProtection()
        {
            return this.Protection;
        }

        #endregion
    }
}
