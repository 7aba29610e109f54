using System.IO;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The main window: a tab per module, each with its tree on the left and its workspace on the right.
    /// </summary>
    public partial class MainWindow : Window, IMainView
    {
        public MainWindow()
        {
            InitializeComponent();
            var presenter = new MainPresenter(Path.Combine(System.AppContext.BaseDirectory, "Help")) { AttachedView = this };
            DataContext = presenter;
            systemSettingsTab.Content = new SystemSettingsView(this);
            startPage.Content = new StartPageConnectionView(this, presenter);
        }

        public bool IsStartPageShown
        {
            get { return startPage.Visibility == Visibility.Visible; }
        }

        public void HideStartPage()
        {
            startPage.Visibility = Visibility.Collapsed;
        }

        public void NavigateToCommissioningWindow()
        {
            commissioningTab.IsSelected = true;
        }

        public void NavigateToSoftwareManagementLevelWindow()
        {
            programTab.IsSelected = true;
        }

        public MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes)
        {
            return MessageDialogBox.ShowDialog(Title, detectedTypes.ToString(), DialogIcon.Question, DialogButtons.YesNo) == DialogButtonResult.Yes
                ? detectedTypes
                : MacroConversionFlag.None;
        }

        public bool AskPassword(ProjectProtection protection)
        {
            var popupWindow = new PopupWindows
            {
                Owner = this,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = LocalizationResources.lblEnterProjectPasswordTitle
            };
            var passwordView = new PasswordView { PopupContainer = popupWindow, Protection = protection };
            passwordView.DataContext = new PasswordLockPresenter { AttachedView = passwordView };
            popupWindow.PopupContent = passwordView;
            popupWindow.ShowDialog();
            return passwordView.Unlocked;
        }

        public void NavigateToConnectionView()
        {
            commissioningTab.IsSelected = true;
        }

        public void NavigateToConfigErrorWindow()
        {
            hardwareTab.IsSelected = true;
        }

        public void NavigateToSoftwareErrorWindow()
        {
            programTab.IsSelected = true;
        }

        public void NavigateToDisplayErrorWindow()
        {
            displayTab.IsSelected = true;
        }

        public void NavigateToTraceView()
        {
            programTab.IsSelected = true;
        }
    }
}
