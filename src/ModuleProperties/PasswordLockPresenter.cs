using System;
using System.Globalization;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    /// <summary>
    /// This class is the presenter of the password lock.
    /// </summary>
    public class PasswordLockPresenter : PasswordLockController, IBasePresenter
    {
        #region properties
        private bool _hasEnteredWrongPassword;
        #endregion

        #region commands
        private ICommand _applyCommand;
        private ICommand _cancelCommand;

        /// <summary>
        /// Accessor of the apply command.
        /// </summary>
        public ICommand ApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandExecute)); }
        }

        /// <summary>
        /// Accessor of the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelCommandExecute)); }
        }

        /// <summary>
        /// Indicates whether the user has entered a wrong password.
        /// </summary>
        public bool HasEnteredWrongPassword
        {
            get
            {
                return _hasEnteredWrongPassword;
            }
            set
            {
                if (_hasEnteredWrongPassword != value)
                {
                    _hasEnteredWrongPassword = value;
                    RaisePropertyChanged("HasEnteredWrongPassword");
                }
            }
        }

        /// <summary>
        /// The command to apply the password.
        /// </summary>
        /// <param name="o">Any parameter.</param>
        private void ApplyCommandExecute(object o)
        {
            string text = AttachedView.GetUserPassword();
            string pwd = AttachedView.GetDeviceProtection().Password;

            // not case sensitive uppercase the user input.
            if (!AttachedView.GetDeviceProtection().CheckCase)
            {
                text = text.ToUpper(CultureInfo.CurrentCulture);
            }
            
            // check password
            if (text.Equals(pwd))
            {
                // good password
                HasEnteredWrongPassword = false;
                AttachedView.Unlock();
            }
            else
            {
                // wrong password
                HasEnteredWrongPassword = true;
            }
        }

        /// <summary>
        /// The command to cancel the password.
        /// </summary>
        /// <param name="obj">Any parameter.</param>
        private void CancelCommandExecute(object obj)
        {
            HasEnteredWrongPassword = false;
            AttachedView.Cancel();
        }

        #endregion
    }
}
