/*
 * Code-behind for the module properties panel. It takes its presenter from its own XAML resources,
 * attaches itself to it and uses it as DataContext. It supplies the prompts the presenter calls
 * through IModulePropertiesView: save-or-discard questions, password warnings, and a modal
 * password-unlock window. Every alert and the pending-changes prompt end by refocusing the
 * control, per the existing workaround comments.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    /// <summary>
    /// Interaction logic for ModulePropertiesView.xaml
    /// </summary>
    public partial class ModulePropertiesView : UserControl, IModulePropertiesView
    {

        #region properties

        public ModulePropertiesPresenter Presenter { get; private set; }

        #endregion

        #region ctor

        public ModulePropertiesView()
        {
            InitializeComponent();

            // If the resource is missing or of another type, Presenter stays null, no view is
            // attached, and the methods below skip their presenter calls.
            Presenter = Resources["PresenterKey"] as ModulePropertiesPresenter;
            if (Presenter != null)
            {
                Presenter.AttachedView = this;
                DataContext = Presenter;

            }
        }
        #endregion ctor

        #region public methods

        public void AskApplyChanges()
        {
              // With applicable changes, OK applies them and any other answer cancels them. When
              // only Cancel can execute, it runs silently. When neither command can execute,
              // nothing is run.
              if(Presenter != null && Presenter.ApplyCommand!=null && Presenter.ApplyCommand.CanExecute(null))
              {
                  if(MessageDialogBox.ShowDialog(LocalizationResources.SavePendingChangeQuestionTitle, LocalizationResources.SavePendingChangeQuestionMsg, DialogIcon.Question, DialogButtons.OKCancel) == DialogButtonResult.OK)
                  {
                      Presenter.ApplyCommand.Execute(null);
                  }else if(Presenter.CancelCommand != null && Presenter.CancelCommand.CanExecute(null))
                  {
                      Presenter.CancelCommand.Execute(null);
                  }
              }else if(Presenter != null && Presenter.CancelCommand != null && Presenter.CancelCommand.CanExecute(null))
              {
                  Presenter.CancelCommand.Execute(null);
              }

              //Workaround to fix PACE BUG on Advanced TEXTBOX, which cannot update bind value when lost focus.
              Focus();
        }

        public void AlertBadPasswordConfirmation()
        {
            MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle,
                            LocalizationResources.dlgBadConfirmationPassword, DialogIcon.Warning, DialogButtons.OK);

            //Workaround to fix PACE BUG on Advanced TEXTBOX, which cannot update bind value when lost focus.
            Focus();
        }

        /// <summary>
        /// The two lengths are passed as format arguments 0 and 1 of the localized message.
        /// </summary>
        public void AlertBadPasswordExpression(int minLenght, int maxLenght)
        {
            MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle,
                            string.Format(LocalizationResources.dlgBadExpressionPassword, minLenght, maxLenght), DialogIcon.Warning, DialogButtons.OK);

            //Workaround to fix PACE BUG on Advanced TEXTBOX, which cannot update bind value when lost focus.
            Focus();
        }

        /// <summary>
        /// Returns true only when the current project is password-locked and the password view
        /// reports Unlocked after its modal window closes. An unlocked project returns false
        /// without showing anything.
        /// </summary>
        public bool AskPassword()
        {
            //IF project is locked on start
            if(Entities.SoMachineBasicContext.Instance.CurrentProject.IsPasswordLocked)
            {
                // Borderless, fixed 600x400 window centred on the main window.
                var popupWindow = new UI.Controls.PopupWindows
                {
                    Owner = System.Windows.Application.Current.MainWindow,
                    WindowStyle = System.Windows.WindowStyle.None,
                    Height = 400,
                    Width = 600,
                    ResizeMode = System.Windows.ResizeMode.NoResize,
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                    Title = LocalizationResources.lblEnterProjectPasswordTitle
                };

                var passwordView = new Views.PasswordView();

                // Hooks F1 help to the popup window itself, since it is shown as a separate modal
                // window.
                Helpers.HelpSubscriptionHelper helpSubscriptionHelper = new Helpers.HelpSubscriptionHelper(popupWindow);
                helpSubscriptionHelper.SubscribeF1ToHelp();

                // The password view receives its host window and the project's protection settings
                // before the dialog opens.
                passwordView.PopupContainer = popupWindow;
                passwordView.Protection =
                    Entities.SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ProjectProtection;

                // A separate PasswordLockPresenter drives the unlock view; it is not this view's
                // module presenter.
                var presenter = new PasswordLockPresenter();
                presenter.AttachedView = passwordView;
                passwordView.DataContext = presenter;

                popupWindow.PopupContent = passwordView;
                // Blocks until the popup closes, so Unlocked is read after the user has finished.
                popupWindow.ShowDialog();
                if(passwordView.Unlocked)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        public void AlertApplicationNotProtected()
        {
            MessageDialogBox.ShowDialog(LocalizationResources.dlgApplicationNotProtectedTitle,
                            LocalizationResources.dlgApplicationNotProtected, DialogIcon.Warning, DialogButtons.OK);

            //Workaround to fix PACE BUG on Advanced TEXTBOX, which cannot update bind value when lost focus.
            Focus();
        }
        #endregion public methods

    }
}
