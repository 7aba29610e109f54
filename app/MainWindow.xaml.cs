/*
 * Implements the view side of the main presenter: each navigation request selects a module tab.
 * For error views it also selects the tree node that publishes the matching editor, as a user
 * click would. The undo, redo and clipboard commands are static and bound from the window's
 * commands. They resolve their services lazily, so they can be created before the registry is
 * filled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The main window: a tab per module, each with its tree on the left and its workspace on the right.
    /// </summary>
    public partial class MainWindow : Window, IMainView
    {
        /// <summary>
        /// Undoes the last edit of the project (Ctrl+Z).
        /// </summary>
        public static readonly ICommand UndoCommand = new RelayCommand(() => UndoRedo.Undo(), () => UndoRedo.CanUndo);

        /// <summary>
        /// Redoes the last undone edit (Ctrl+Y).
        /// </summary>
        public static readonly ICommand RedoCommand = new RelayCommand(() => UndoRedo.Redo(), () => UndoRedo.CanRedo);

        /// <summary>
        /// Copies, cuts and pastes in the active part (Ctrl+C, Ctrl+X, Ctrl+V).
        /// </summary>
        public static readonly ICommand CopyCommand = new RelayCommand(CopyManager.Copy, CopyManager.CanCopy);

        /// <summary>
        /// Cut and paste follow CopyManager's own can-execute checks, as copy does.
        /// </summary>
        public static readonly ICommand CutCommand = new RelayCommand(CopyManager.Cut, CopyManager.CanCut);

        public static readonly ICommand PasteCommand = new RelayCommand(CopyManager.Paste, CopyManager.CanPaste);

        /// <summary>
        /// Resolved on every access instead of cached, so the static commands above work even
        /// though they are created before the undo service is registered; the first actual use must
        /// come after registration.
        /// </summary>
        private static IUndoRedoService UndoRedo
        {
            get { return ServiceLocator.Current.GetInstance<IUndoRedoService>(); }
        }

        public MainWindow()
        {
            InitializeComponent();
            // The presenter gets the Help folder beside the executable, and AttachedView lets it
            // call back into this window through IMainView.
            var presenter = new MainPresenter(Path.Combine(System.AppContext.BaseDirectory, "Help")) { AttachedView = this };
            DataContext = presenter;
            systemSettingsTab.Content = new SystemSettingsView(this);

            // The program tree copies and pastes while it has the focus.
            programTreeView.IsKeyboardFocusWithinChanged += (s, e) => programTreeView.Presenter.IsActive = (bool)e.NewValue;
            startPage.Content = new StartPageConnectionView(this, presenter);

            // Shift+F1 then a click opens the help of the part clicked; each tab's content names its section.
            new HelpSubscriptionHelper(this).SubscribeF1ToHelp();
            // Each tab's content must be a UIElement, or the cast throws while the window is being
            // constructed.
            HelpProperty.SetSectionId((UIElement)propertiesTab.Content, HelpSubscriptionHelper.PropertiesSection);
            HelpProperty.SetSectionId((UIElement)hardwareTab.Content, HelpSubscriptionHelper.HardwareSection);
            HelpProperty.SetSectionId((UIElement)programTab.Content, HelpSubscriptionHelper.ProgramSection);
            HelpProperty.SetSectionId((UIElement)displayTab.Content, HelpSubscriptionHelper.DisplaySection);
            HelpProperty.SetSectionId((UIElement)commissioningTab.Content, HelpSubscriptionHelper.CommissioningSection);
            HelpProperty.SetSectionId((UIElement)reportTab.Content, HelpSubscriptionHelper.ReportSettings);
            HelpProperty.SetSectionId((UIElement)systemSettingsTab.Content, HelpSubscriptionHelper.SystemSettingsSection);
        }

        /// <summary>
        /// Only each message's text is shown, one per line, in a single warning dialog titled with
        /// the report name; the dialog still opens when there are no messages.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            var text = string.Join(System.Environment.NewLine, messages.Select(m => m.Message));
            MessageDialogBox.ShowDialog(reportName, text, DialogIcon.Warning, DialogButtons.OK);
        }

        /// <summary>
        /// The start page counts as shown only while it is Visible; once collapsed by HideStartPage
        /// it reads as hidden.
        /// </summary>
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

        /// <summary>
        /// The answer is all or nothing: Yes allows every detected macro type, and No allows none,
        /// so no single type can be chosen alone.
        /// </summary>
        public MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes)
        {
            return MessageDialogBox.ShowDialog(Title, detectedTypes.ToString(), DialogIcon.Question, DialogButtons.YesNo) == DialogButtonResult.Yes
                ? detectedTypes
                : MacroConversionFlag.None;
        }

        /// <summary>
        /// The popup is modal, so ShowDialog blocks until it closes; the result is whatever the
        /// password view's Unlocked holds at that moment.
        /// </summary>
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
            // First, on the node lookup below, throws InvalidOperationException if the hardware
            // tree has no item of type Ecb.
            hardwareTab.IsSelected = true;

            // The errors open as the tree's Errors node does: selected, the tree publishes it to the module editor.
            hardwareTreeView.Presenter.HardwareTreeViewModel.Items.First(i => i.Type == ModuleHardwareTreeItemType.Ecb).IsSelected = true;
        }

        public void NavigateToSoftwareErrorWindow()
        {
            programTab.IsSelected = true;

            // The messages open as the toolbox's Debug node does: selected, the tree publishes it and the workspace checks
            // the program; the workspace shows them below the editor.
            var programTree = programTreeView.Presenter;
            // First throws if the toolbox has no Debug item; the selection must come before
            // ShowDebugMessages so the workspace has checked the program.
            programTree.SelectedToolboxItem = programTree.ToolboxItemsList.First(i => i.Type == ProgramTreeItemType.Debug);
            programWorkspaceView.ShowDebugMessages();
        }

        public void NavigateToDisplayErrorWindow()
        {
            displayTab.IsSelected = true;
            // Both the display module tab and its editor sub-tab are selected, since the messages
            // appear in the editor.
            displayEditorTab.IsSelected = true;

            // The messages open as the tree's Display Message node does: selected, the tree publishes it to the editor.
            var displayTree = (DisplayPageListPresenter)displayPageTreeView.DataContext;
            // Assumes the page tree's DataContext is a DisplayPageListPresenter, or the cast
            // throws; First throws if no root node is of type MainDisplay.
            displayTree.RootNodes.First(n => n.Type == ApplicationOwnerType.MainDisplay).IsSelected = true;
        }

        /// <summary>
        /// Only the hardware tab is selected; no tree node is chosen for the serial line.
        /// </summary>
        public void NavigateToConfigSerialLineWindow()
        {
            hardwareTab.IsSelected = true;
        }

        public void NavigateToTraceView()
        {
            programTab.IsSelected = true;

            // The trace runs in its own window (the program workspace's): it comes back to the front.
            var traceWindow = Application.Current.Windows.OfType<PopupWindows>().FirstOrDefault(w => w.PopupContent is TraceView);
            // FirstOrDefault gives null when no trace window is open, and then only the program
            // tab changes.
            if (traceWindow != null)
            {
                // A minimized trace window is restored to Normal first so it is visible when
                // activated.
                if (traceWindow.WindowState == WindowState.Minimized)
                {
                    traceWindow.WindowState = WindowState.Normal;
                }

                traceWindow.Activate();
            }
        }
    }
}
