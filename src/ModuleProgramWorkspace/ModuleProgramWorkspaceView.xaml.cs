/*
 * Provides the WPF view for the program workspace: it resolves its presenter from the service
 * locator, binds to it, and forwards keyboard and mouse input to it. It implements the view
 * interface by showing modal dialogs (messages, questions, language choice, reports), opening or
 * collapsing the configuration pane through the grid splitter's commands, and selecting Grafcet
 * elements and data-property tabs. Key events pass through PublishKeyEvent, which drops some
 * keystrokes aimed at text boxes of the selected rung instead of passing them to the presenter.
 * The _keepConfigurationExpanded flag, set through KeepConfigurationExpanded, stops
 * HideConfiguration from collapsing the pane.
 */
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Interaction logic for ModuleProgramWorkspaceView.xaml
    /// </summary>
    public partial class ModuleProgramWorkspaceView : UserControl, IProgramWorkspaceView
    {
        /// <summary>
        /// Never null once constructed, because the constructor throws when the presenter cannot be
        /// obtained.
        /// </summary>
        public ProgramWorkspacePresenter Presenter
        {
            get
            {
                return _presenter;
            }
        }

        #region Constructors

        public ModuleProgramWorkspaceView()
        {   
            InitializeComponent();
            // The as cast gives null when the registered controller is not a
            // ProgramWorkspacePresenter, and the check below turns that into an
            // InvalidOperationException.
            _presenter = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspacePresenter;
            if (_presenter == null)
            {
                throw new InvalidOperationException("No Program Workspace controller has been register or it is not ProgramWorkspacePresenter type as needed");
            }
            // The presenter gets a back-reference so it can call this view's interface methods,
            // and becoming the DataContext makes the XAML bindings resolve against it.
            _presenter.AttachedView = this;
            DataContext = _presenter;
            Focusable = true;
            // After loading, the presenter refreshes its view model for the selected type; for a
            // Grafcet POU the configuration pane is also collapsed, unless the keep flag blocks it
            // in HideConfiguration.
            Loaded += (s, e) =>
                          {
                                _presenter.UpdateViewModelAccordingToSelectedType();
                                if (_presenter.SelectedPouController is GrafcetController)
                                {
                                    HideConfiguration();
                                }
                          };
            PreviewKeyDown += (s, e) =>
                              {
                                  // Keys coming from a menu item bound to the presenter are never
                                  // published; every key but Tab is marked handled, so Tab can
                                  // still move focus out of the menu.
                                  if (e.OriginalSource is MenuItem && ((MenuItem)e.OriginalSource).DataContext is ProgramWorkspacePresenter)
                                  {
                                      e.Handled = e.Key != Key.Tab;
                                      return;
                                  }
                                  PublishKeyEvent(e); };
            // Key-up events skip the menu check and are filtered only by PublishKeyEvent.
            PreviewKeyUp += (s, e) => PublishKeyEvent(e);
            // Only mouse-down is subscribed here; it is wrapped and passed to the presenter's
            // up-or-down handler.
            PreviewMouseDown += (s, e) => _presenter.OnProgramEditorMouseUpOrDown(new ProgramMouseEventArgs(e));

            // By default HideConfiguration is allowed to collapse the pane.
            _keepConfigurationExpanded = false;
        }
        #endregion

        #region IProgramWorkspaceView

        public void ShowAddress(string address)
        {
            _presenter.ShowAddress(address);
        }

        public void KeepConfigurationExpanded(bool keep)
        {
            _keepConfigurationExpanded = keep;
        }

        public void ExpandConfiguration()
        {
            // Each check avoids a call on a splitter or command that is absent or cannot run; in
            // those cases nothing happens.
            if ((gridSplitter != null) && (gridSplitter.UpCommand != null) && gridSplitter.UpCommand.CanExecute(null))
            {
                gridSplitter.UpCommand.Execute(null);
            }
        }

        public void HideConfiguration()
        {
            // The keep flag also gates the collapse, so after KeepConfigurationExpanded(true)
            // neither the Loaded handler nor any caller can close the pane.
            if ((gridSplitter != null) && (gridSplitter.DownCommand != null) && gridSplitter.DownCommand.CanExecute(null) && !_keepConfigurationExpanded)
            {
                gridSplitter.DownCommand.Execute(null);
            }
        }
        public void SelectGrafcetNode(IGrafcetElement grafcetElement)
        {
            // A null element does nothing at all.
            if (grafcetElement != null)
            {
                // A step or a transition stores the Id of its attached POU in
                // GrafcetNodeSelectedId; any other element leaves that Id unchanged but is still
                // passed to the editor below.
                var node = grafcetElement as GrafcetNodeStep;

                if (node != null)
                {
                    _presenter.GrafcetNodeSelectedId = node.StepIlLadderPou.Id;
                }

                var trans = grafcetElement as GrafcetTransition;

                if (trans != null)
                {
                    _presenter.GrafcetNodeSelectedId = trans.TransitionPou.Id;
                }

                // Searches the visual tree under programEditor; when no Grafcet editor is
                // currently shown, only the Id is recorded.
                var grafcetEditor = TreeHelper.FindVisualChild<GrafcetEditor>(this.programEditor);

                if (grafcetEditor != null)
                {
                    // Direct cast: if the editor's DataContext is not a GrafcetPresenter this
                    // throws InvalidCastException.
                    var presenter = (GrafcetPresenter)grafcetEditor.DataContext;
                    grafcetEditor.SelectNode(presenter.GetViewModel(grafcetElement));
                }
            }
        }

        public void DisplayReduceColumnCountImpossible()
        {
            // Debug level maps to a dialog with no icon in Display, which already refocuses the
            // view before the extra Focus call.
            Display(LocalizationResources.dlgDisplayReduceColumnCountImpossibleMessage, LocalizationResources.dlgDisplayReduceColumnCountImpossibleTitle, InformationLevel.Debug);
            Focus();
        }

        public void ShowCrossReferences(string elementToSearch)
        {
            // The search text is set before the panel is shown, and the same text is then searched
            // explicitly in the cross-references tab.
            _presenter.SearchText = elementToSearch;
            _presenter.ShowCrossRef();
            dataProperties.crossReferencesTab.IsSelected = true;
            dataProperties.CrossReferencesView.Presenter.SearchReferences(elementToSearch);
        }

        /// <summary>
        /// Shows the program messages (the Debug view) below the editor.
        /// </summary>
        public void ShowDebugMessages()
        {
            dataProperties.debugTab.IsSelected = true;
            ExpandConfiguration();
        }

        public void ShowWatchList()
        {
            _presenter.ShowWatchList();
        }

        public QuestionResponses WarnFunctionalLevelChangedForDisplay(string translatedTitle, string translatedMessage)
        {
            DialogButtonResult response = MessageDialogBox.ShowDialog(translatedTitle, translatedMessage, DialogIcon.Question, DialogButtons.YesNo);
            // Any result other than Yes, including closing the dialog, is reported as No.
            if (response == DialogButtonResult.Yes)
            {
                return QuestionResponses.Yes;
            }
            else
            {
                return QuestionResponses.No;
            }
        }

        /// <summary>
        /// Builds a custom dialog around a LanguageSelector bound to a fresh view model, owned by
        /// and centred on the main window.
        /// </summary>
        public LanguageType AskPouLanguage()
        {
            LanguageSelectorViewModel viewModel = new LanguageSelectorViewModel();

            DialogInformation messageInfo = new DialogInformation();
            messageInfo.AddButtonItem(new DialogButtonItem() { Caption = LocalizationResources.lblOk, Result = DialogButtonResult.OK });
            messageInfo.AddButtonItem(new DialogButtonItem() { Caption = LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });
            LanguageSelector languageSelectorView = new LanguageSelector() { DataContext = viewModel };
            messageInfo.CustomContent = languageSelectorView;
            messageInfo.Title = LocalizationResources.dlgSelectPouLanguageTitle;

            var newDialogWindow = new DialogWindow(messageInfo) { Owner = Application.Current.MainWindow, WindowStyle = WindowStyle.None, Height = 360, Width = 400, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            newDialogWindow.ShowDialog();
            if (newDialogWindow.Result == DialogButtonResult.OK)
            {
                return viewModel.SelectedLanguage;
            }
            else
            {
                // Cancel or closing the dialog returns IL, the same value as explicitly choosing
                // IL.
                return LanguageType.LanguageIL;
            }
        }

        public ConnectionController ConnectionControllerInstance
        {
            // Returns the shared ConnectionPresenter instance, not an object held by this view.
            get { return ConnectionPresenter.Instance; }
        }

        /// <summary>
        /// Giving focus on Pouveiw, to allow menu access
        /// </summary>
        public void SetFocusToPouView()
        {
            // Walks from the PouView down to its VirtualizingGrid and then up to the enclosing
            // ScrollContentPresenter; if any step is not found, no focus change occurs.
            PouView pouViewCtrl = TreeHelper.FindVisualChild<PouView>(this);
            if (pouViewCtrl != null)
            {
                VirtualizingGrid virtualizingGrid = TreeHelper.FindVisualChild<VirtualizingGrid>(pouViewCtrl);
                if (virtualizingGrid != null)
                {
                    var scrollContent = TreeHelper.FindVisualAncestor<ScrollContentPresenter>(virtualizingGrid);
                    if (scrollContent != null)
                    {
                        // The focus change goes through AsyncHelper to run on the main thread,
                        // setting both logical and keyboard focus.
                        AsyncHelper.ExecuteActionInMainThread(() =>
                        {
                            scrollContent.Focus();
                            Keyboard.Focus(scrollContent);
                        });
                    }
                }
            }
        }
        public void Display(string message, string title, InformationLevel level)
        {
            DialogIcon messageIcon = DialogIcon.None;
            // Debug gives no icon, Alert a warning, Urgent and Error an error icon, and any other
            // level keeps the initial None.
            switch (level)
            {
                case InformationLevel.Debug:
                    messageIcon = DialogIcon.None;
                    break;
                case InformationLevel.Alert:
                    messageIcon = DialogIcon.Warning;
                    break;
                case InformationLevel.Urgent:
                case InformationLevel.Error:
                    messageIcon = DialogIcon.Error;
                    break;
                default:
                    break;
            }

            // The dialog is modal; focus returns to the view only after it closes.
            MessageDialogBox.ShowDialog(title, message, String.Empty, messageIcon, DialogButtons.Ok);
            this.Focus();

        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Title and message are resource keys, not display text; for example
            // AskApplyMappingChanges passes "dlgApplyMappingChanges" and "dlgRemarkTitle".
            string localized_title = LocalizationResources.ResourceManager.GetString(title);
            string localized_msg = LocalizationResources.ResourceManager.GetString(message);
            // YesNoCancel buttons appear only when possibleResponses equals exactly Yes|No|Cancel;
            // any other combination, such as Yes|Cancel, shows Yes and No.
            var response = MessageDialogBox.ShowDialog(localized_title, localized_msg, String.Empty, DialogIcon.Question, possibleResponses == (QuestionResponses.Yes | QuestionResponses.No | QuestionResponses.Cancel) ? DialogButtons.YesNoCancel : DialogButtons.YesNo);
            this.Focus();
            // Yes maps to Yes, No to No, and every other result to Cancel; with Yes|Cancel
            // requested, clicking No therefore returns No.
            return response == DialogButtonResult.Yes ? QuestionResponses.Yes : response == DialogButtonResult.No ? QuestionResponses.No : QuestionResponses.Cancel;
        }
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title, bool askConfirmation)
        {
            return ReportMessageHelper.ShowReportMessagesWithConfirmation(messages, Application.Current.MainWindow, title, askConfirmation);
        }

        public bool ConfirmIncreaseColumnCount()
        {
            bool shouldIncrease = ProgramViewDialogHelper.ConfirmIncreaseColumnCount();
            this.Focus();
            return shouldIncrease;
        }

        public void AskApplyMappingChanges()
        {
            // When applying is possible the user is asked: Yes applies all changes, any other
            // answer cancels them if cancelling is possible; when applying is not possible,
            // pending changes are cancelled without asking.
            if (this._presenter.ApplyAllCommand != null && this._presenter.ApplyAllCommand.CanExecute(null))
            {
                if (Ask("dlgApplyMappingChanges", "dlgRemarkTitle", InformationLevel.Debug, QuestionResponses.Yes | QuestionResponses.Cancel) == QuestionResponses.Yes)
                {
                    this._presenter.ApplyAllCommand.Execute(null);
                }
                else if (this._presenter.CancelAllCommand != null && this._presenter.CancelAllCommand.CanExecute(null))
                {
                    this._presenter.CancelAllCommand.Execute(null);
                }
            }
            else if (this._presenter.CancelAllCommand != null && this._presenter.CancelAllCommand.CanExecute(null))
            {
                this._presenter.CancelAllCommand.Execute(null);
            }
            this.Focus();
        }

        #endregion

        #region Private Methods

        private void PublishKeyEvent(KeyEventArgs args)
        {
            // The presenter is null-checked even though the constructor guarantees it.
            var pouController = this._presenter != null? this._presenter.SelectedPouController:null;
            var ilLadderController = pouController as IlLadderController;
            // Filtering applies only while an IL/Ladder POU has a selected rung; in every other
            // case the event is published.
            if (ilLadderController != null && ilLadderController.SelectedRung != null)
            {
                if (args.Key != Key.Tab
                    && args.OriginalSource is TextBox)
                {
                    // For non-Tab keys from a TextBox, the event is dropped when the rung is in
                    // ladder mode, or in IL mode when the box does not belong to an
                    // InstructionLineViewModel; only IL instruction-line boxes pass through.
                    if (ilLadderController.SelectedRung.IsLadderSelected
                        || (!ilLadderController.SelectedRung.IsLadderSelected
                            && !((args.OriginalSource as TextBox).DataContext is InstructionLineViewModel)))
                    {
                        return;
                    }
                }
                // Keys from list items whose DataContext is a string are dropped as well, Tab
                // included.
                if (args.OriginalSource is ListBoxItem && ((ListBoxItem)args.OriginalSource).DataContext is string)
                {
                    return;
                }
            }
            if (this._presenter != null)
            {
                // The flag is true when the mouse Y, relative to this view, is within the editor's
                // height; with ActualHeight 400, Y 350 gives true and Y 450 gives false.
                this._presenter.OnProgramEditorKeyUpOrDown(new ProgramKeyEventArgs(args, Mouse.GetPosition(this).Y <= this.programEditor.ActualHeight));
            }
        }

        #endregion Private Methods

        #region Private Data

        /// <summary>
        /// Resolved once in the constructor and shared by all handlers and interface methods.
        /// </summary>
        private readonly ProgramWorkspacePresenter _presenter;
        /// <summary>
        /// Read only by HideConfiguration; written by the constructor and
        /// KeepConfigurationExpanded.
        /// </summary>
        private bool _keepConfigurationExpanded;

        #endregion

    }

}
