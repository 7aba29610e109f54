/*
 * Hosts the module editor screen and acts as the dialog and command surface for its presenter. The
 * constructor creates a ModuleEditorPresenter, hands it this view through SetAttachedView, and
 * makes it the DataContext, so XAML bindings and presenter callbacks share one presenter instance.
 * When the presenter needs input, it calls back through IModuleEditorView: the methods build modal
 * dialogs with MessageDialogBox and turn the clicked button into a bool, enum or exception. The
 * apply and cancel helpers run the presenter's ApplyAllCommand and CancelAllCommand only after
 * checking that the command exists and can execute. Key presses from the hardware configuration
 * are passed on to the presenter.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

    /// <summary>
    /// Interaction logic for ModuleEditorView.xaml
    /// </summary>
    public partial class ModuleEditorView : UserControl, IModuleEditorView
    {
        /// <summary>
        /// Created once in the constructor and used by every interface method; it is never
        /// replaced.
        /// </summary>
        private readonly ModuleEditorPresenter _presenter;

        public ModuleEditorView()
        {
            // InitializeComponent must run first so the XAML element tree exists before the
            // presenter is wired and bound.
            InitializeComponent();
            // Lets the control take keyboard focus, so the Focus() calls made after dialogs close
            // can return keys to the editor.
            Focusable = true;
            _presenter = new ModuleEditorPresenter();
            // The presenter is given the view before it becomes the DataContext, so it can already
            // call back into the view when bindings first read it.
            _presenter.SetAttachedView(this);
            DataContext = _presenter;
        }

        // The keys of the graphic configuration (Delete removes its selected cartridge or module).
        private void OnHardwareConfigurationKeyUp(object sender, KeyEventArgs e)
        {
            // Sends the event through the same path that outside callers use, which ends in the
            // presenter's ExternKeyCommand.
            PropagateExternalKey(e);
        }

        #region IModuleEditorView implementation

        /// <summary>
        /// Shows the conflicts in a modal OK/Cancel dialog and returns true only when the result is
        /// Button1 (OK). Cancel, or any other way the dialog closes, returns false.
        /// </summary>
        public bool DisplayConflictList(List<string> conflictList)
        {
            var conflictPopupMessage = LocalizationResources.ConflictsPopupMessage;
            var conflictDialogContent = new ConflictsDialogContent(conflictPopupMessage, conflictList);

            var warningDialog = new DialogInformation
            {
                CustomContent = conflictDialogContent,
                Title = LocalizationResources.ConflictsPopupTitle
            };

            warningDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = LocalizationResources.lblOk,
                Description = LocalizationResources.lblOk,
                Result = DialogButtonResult.Button1
            });

            warningDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = LocalizationResources.lblCancel,
                Description = LocalizationResources.lblCancel,
                Result = DialogButtonResult.Button2
            });

            // Blocks until the dialog closes; Focus() then gives keyboard input back to the
            // editor.
            var dialogResult = MessageDialogBox.ShowDialog(warningDialog);
            Focus();

            return dialogResult == DialogButtonResult.Button1;
        }

        /// <summary>
        /// Shows a modal error listing the expansions that do not fit the CPU. The dialog has only
        /// an OK button, so its result is not read and nothing is returned.
        /// </summary>
        public void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions)
        {
            // cpuReference is formatted into the localized message template.
            var popupMessage = String.Format(LocalizationResources.dlgInvalidExpansionsForCpu, cpuReference);
            var expansionCompatibilityErrorDialogContent = new ExpansionCompatibilityErrorDialogContent(popupMessage, uncompatibleExpansions);

            var warningDialog = new DialogInformation
            {
                CustomContent = expansionCompatibilityErrorDialogContent,
                Icon = DialogIcon.Error,
                Title = LocalizationResources.dlgInvalidOperationTitle
            };

            warningDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = LocalizationResources.lblOk,
                Description = LocalizationResources.lblOk,
                Result = DialogButtonResult.Button1
            });

            MessageDialogBox.ShowDialog(warningDialog);
            Focus();
        }

        /// <summary>
        /// Maps the level to an icon: Question and Warning both show the warning icon, Error shows
        /// the error icon, and any other level shows no icon. The dialog always has only an OK
        /// button.
        /// </summary>
        public void Display(string message, string title, InformationLevel level)
        {
            var icon = DialogIcon.None;
            switch (level)
            {
                case InformationLevel.Question: icon = DialogIcon.Warning; break;
                case InformationLevel.Warning: icon = DialogIcon.Warning; break;
                case InformationLevel.Error: icon = DialogIcon.Error; break;
            }
            MessageDialogBox.ShowDialog(title, message, String.Empty, icon, DialogButtons.OkButtons);
        }

        /// <summary>
        /// The result depends only on which button is clicked. Button3 from the OkCancelButtons
        /// layout is treated as OK, and every other result becomes Cancel.
        /// </summary>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            var result = MessageDialogBox.ShowDialog(title, message, String.Empty, DialogIcon.Question, DialogButtons.OkCancelButtons);
            Focus();

            // no other possibilities now in implementation
            return result == DialogButtonResult.Button3 ? QuestionResponses.Ok : QuestionResponses.Cancel;
        }

        /// <summary>
        /// The main window owns the report dialog, so the report is modal over the whole
        /// application rather than over this control.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        /// <summary>
        /// The helper's answer is returned unchanged.
        /// </summary>
        public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title)
        {
            return ReportMessageHelper.ShowReportMessagesWithConfirmation(messages, Application.Current.MainWindow, title, true);
        }

        /// <summary>
        /// Asks which data to keep when a module is replaced. The conversionType flags decide which
        /// checkboxes are shown, and only shown, still-checked boxes add their flag to the result.
        /// Example: for Configuration | SymbolAndComment, if the user clears the symbol box, the
        /// method returns Configuration. If conversionType has neither flag, no box is shown and OK
        /// returns None.
        /// </summary>
        public ConversionType AskKeepConfigurationSymbolAndComment(ConversionType conversionType)
        {
            // Tests with a mask, so other flags set in conversionType do not affect these checks.
            bool hasSameConfiguration = (conversionType & ConversionType.Configuration) == ConversionType.Configuration;
            bool hasSameSymbolAndComment = (conversionType & ConversionType.SymbolAndComment)
                                           == ConversionType.SymbolAndComment;
            var result = ConversionType.None;

            // A 48x48 question-status icon in the top-left grid cell.
            var iconBorder = new Border
            {
                Margin = new Thickness(0, 0, 18, 0),
                Height = 48,
                Width = 48,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Background = (Brush)FindResource("SEShape_StatusColorL_Question")
            };
            Grid.SetRow(iconBorder, 0);
            Grid.SetColumn(iconBorder, 0);


            var replaceTextBlock = new TextBlock
            {
                FontFamily = new FontFamily("Arial Rounded MT Bold"),
                Text = LocalizationResources.ReplaceModulePopupMessage,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Left,
                TextWrapping = TextWrapping.Wrap,
                FontSize = 18
            };
            Grid.SetColumn(replaceTextBlock, 1);
            Grid.SetRow(replaceTextBlock, 0);

            // Both boxes start checked, so clicking OK without changes keeps everything that was
            // offered.
            var keepConfigurationCheckbox = new CheckBox
            {
                IsChecked = true,
                Height = 20,
                Content = LocalizationResources.KeepConfigurationCheckboxMessage
            };

            var keepSymbolAndCommentCheckbox = new CheckBox
            {
                IsChecked = true,
                Height = 20,
                Content = LocalizationResources.KeepSymbolAndCommentCheckboxMessage
            };

            var dialogContentStackPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                Margin = new Thickness(0, 10, 0, 0)
            };
            // A box is added only if its flag was requested. A box that is not shown is never read
            // below, so its default true value cannot leak into the result.
            if (hasSameConfiguration)
            {
                dialogContentStackPanel.Children.Add(keepConfigurationCheckbox);
            }
            if (hasSameSymbolAndComment)
            {
                dialogContentStackPanel.Children.Add(keepSymbolAndCommentCheckbox);
            }
            Grid.SetRow(dialogContentStackPanel, 1);
            Grid.SetColumnSpan(dialogContentStackPanel, 2);
            Grid.SetColumn(dialogContentStackPanel, 0);

            // A 2x2 layout: the icon and the message share the first row, and the checkbox panel
            // spans both columns of the second row.
            var borderLayout = new Grid
            {
                ColumnDefinitions =
                            {
                                new ColumnDefinition{Width = GridLength.Auto},
                                new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)}
                            },
                RowDefinitions =
                            {
                                new RowDefinition{Height = GridLength.Auto},
                                new RowDefinition{Height = GridLength.Auto}
                            }
            };

            borderLayout.Children.Add(iconBorder);
            borderLayout.Children.Add(replaceTextBlock);
            borderLayout.Children.Add(dialogContentStackPanel);

            var confirmationDialog = new DialogInformation
            {
                Title = LocalizationResources.dlgQuestionTitle,
                CustomContent = borderLayout
            };

            confirmationDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = LocalizationResources.lblOk,
                Result = DialogButtonResult.Button1
            });

            confirmationDialog.AddButtonItem(new DialogButtonItem
            {
                Caption = LocalizationResources.lblCancel,
                Result = DialogButtonResult.Button2
            });

            // Unlike the other dialogs here, this one is owned by the main window, and Focus() is
            // not called afterwards.
            var dialogResult = MessageDialogBox.ShowDialog(Application.Current.MainWindow, confirmationDialog);

            // Only Button2 (Cancel) aborts. Any other result goes on to read the checkboxes.
            if (dialogResult == DialogButtonResult.Button2)
            {
                // Cancel is reported as an exception rather than as None, because None already
                // means "keep nothing". Callers must catch OperationCanceledException to abort the
                // replacement.
                throw new OperationCanceledException();
            }

            if (hasSameConfiguration)
            {
                // IsChecked is nullable for three-state checkboxes; a null state counts as not
                // kept.
                if (keepConfigurationCheckbox.IsChecked.HasValue)
                    if (keepConfigurationCheckbox.IsChecked.Value)
                    {
                        result = result | ConversionType.Configuration;
                    }
            }


            if (hasSameSymbolAndComment)
            {
                if (keepSymbolAndCommentCheckbox.IsChecked.HasValue)
                    if (keepSymbolAndCommentCheckbox.IsChecked.Value)
                    {
                        result = result | ConversionType.SymbolAndComment;
                    }
            }

            return result;
        }

        /// <summary>
        /// Returns true only for the Button3 (OK) result of an OK/Cancel dialog that names the
        /// source and destination references.
        /// </summary>
        public bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef)
        {
            var replaceResult = MessageDialogBox.ShowDialog(LocalizationResources.dlgReplaceItemTitle,
                                                               String.Format(LocalizationResources.dlgReplaceModuleItemInstruction,
                                                               sourceModuleRef,
                                                               destModuleRef),
                                                               String.Empty, DialogIcon.Question, DialogButtons.OkCancelButtons);
            Focus();
            return replaceResult == DialogButtonResult.Button3;
        }

        /// <summary>
        /// Same shape as the symbol/comment confirmation, but it uses the CPU replacement message
        /// text.
        /// </summary>
        public bool AskReplaceModuleLoosingConfigurationConfirmation(string sourceModuleRef, string destModuleRef)
        {
            var replaceResult = MessageDialogBox.ShowDialog(LocalizationResources.dlgReplaceItemTitle,
                                                                String.Format(
                                                                    LocalizationResources.dlgReplaceCpuItemInstruction,
                                                                    sourceModuleRef,
                                                                    destModuleRef),
                                                                String.Empty, DialogIcon.Question,
                                                                DialogButtons.OkCancelButtons);
            Focus();
            return replaceResult == DialogButtonResult.Button3;
        }

        /// <summary>
        /// Null-safe: returns false when the presenter has no ApplyAllCommand yet, so callers can
        /// then call Execute without a null check.
        /// </summary>
        public bool IsConfigurationApplyable()
        {
            return (_presenter.ApplyAllCommand != null && _presenter.ApplyAllCommand.CanExecute(null));
        }

        public bool IsConfigurationCancelable()
        {
            return (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null));
        }

        /// <summary>
        /// Does nothing when there is no cancel command or it cannot execute.
        /// </summary>
        public void CancelChanges()
        {
            if (IsConfigurationCancelable())
            {
                _presenter.CancelAllCommand.Execute(null);
            }
        }

        /// <summary>
        /// Makes sure pending mapping changes are either applied or discarded. If they can be
        /// applied, the user is asked: OK applies them, and anything else cancels them when that is
        /// possible. If they cannot be applied, they are cancelled when possible, without asking.
        /// </summary>
        public void AskApplyMappingChanges()
        {
            if (IsConfigurationApplyable())
            {
                var remarkResult = MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle,
                                                               LocalizationResources.dlgApplyMappingChanges,
                                                               DialogIcon.Question, DialogButtons.OkCancelButtons);
                // Button3 is the OK result of the OkCancelButtons layout.
                if (remarkResult == DialogButtonResult.Button3)
                {
                    _presenter.ApplyAllCommand.Execute(null);
                }
                else if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                {
                    _presenter.CancelAllCommand.Execute(null);
                }
            }
            else if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
            {
                _presenter.CancelAllCommand.Execute(null);
            }
            // Runs on every path, including the one with no dialog.
            Focus();
        }

        /// <summary>
        /// Applies at once when possible. When nothing can be applied, pending changes are left as
        /// they are and nothing is cancelled.
        /// </summary>
        public void ApplyMappingChangesWithoutConfirmation()
        {
            if (IsConfigurationApplyable())
            {
                _presenter.ApplyAllCommand.Execute(null);
            }
        }

        public void PropagateExternalKey(KeyEventArgs e)
        {
            // The single entry point for key events, both from this view's hardware configuration
            // handler and from outside callers.
            _presenter.ExternKeyCommand(e);
        }

        public string GetSelectedAddress()
        {
            // Reads the value straight from the presenter's configuration and does no formatting
            // of its own.
            return _presenter.PresenterConfiguration.GetSelectedAddress;
        }

        #endregion
    }
}
