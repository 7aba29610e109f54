/*
 * Shows display pages as a WPF tree whose data context is a DisplayPageListPresenter, and routes
 * tree events to it. Selecting a node stores it on the presenter and publishes a
 * SelectedPageChangeEvent with that node's page and owner type. A right-click asks the presenter
 * for a context menu. A double-click turns on renaming unless the presenter reports locked or
 * connected. Rename text is shrunk to a maximum length under a reentrancy flag. Notifications and
 * questions appear as modal dialogs, and the control takes focus back after each one.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    public partial class DisplayPageTreeView : UserControl, IDisplayView, ICommonView
    {
        /// <summary>
        /// Length limit passed to the shrinking helper whenever a rename text box changes.
        /// </summary>
        private const int MaxNameLength = 56;

        private DisplayPageListPresenter _presenter;

        public DisplayPageTreeView()
        {
            InitializeComponent();
            // The presenter gets a back reference to this view so it can call Display and Ask; it
            // is also the initial data context that OnDataContextChanged later tracks.
            _presenter = new DisplayPageListPresenter { AttachedView = this };
            DataContext = _presenter;
            DataContextChanged += OnDataContextChanged;

            // Reads the modem reference of the current project's PLC serial line from the shared
            // context, updating as soon as the property changes.
            var modemBinding = new Binding
            {
                Source = SoMachineBasicContext.Instance,
                Path = new PropertyPath("CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.ModemReference"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // The converter turns the modem reference into the bool that enables or disables mg.
            var enabledBinding = new MultiBinding
            {
                Bindings = { modemBinding },
                Converter = new ModemNameOrIsConnectedToBoolConverter(),
                NotifyOnSourceUpdated = true
            };
            mg.SetBinding(IsEnabledProperty, enabledBinding);
        }

        /// <summary>
        /// Guards TextBoxBase_OnTextChanged against itself, because writing textBox.Text inside the
        /// handler raises TextChanged again.
        /// </summary>
        private bool IsHandlingText { get; set; }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps _presenter in step with the current data context, so the handlers below act on
            // whatever presenter is set there rather than the one built in the constructor.
            _presenter = DataContext as DisplayPageListPresenter;
        }

        public void Display(string message, string title, InformationLevel level)
        {
            // Only Warning gets the warning icon; every other level is shown with the error icon.
            MessageDialogBox.ShowDialog(title, message, string.Empty, level == InformationLevel.Warning ? DialogIcon.Warning : DialogIcon.Error);
            Focus();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Any value other than YesNoCancel is shown with Yes and No buttons only.
            var buttons = possibleResponses == QuestionResponses.YesNoCancel ? DialogButtons.YesNoCancel : DialogButtons.YesNo;
            var result = MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Question, buttons);
            Focus();

            if (result == DialogButtonResult.Yes)
            {
                return QuestionResponses.Yes;
            }

            if (result == DialogButtonResult.Cancel)
            {
                return QuestionResponses.Cancel;
            }

            // Every result other than Yes or Cancel is reported as No.
            return QuestionResponses.No;
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
        }

        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue == e.OldValue)
            {
                return;
            }

            // A selection that is not a tree item view model, such as null after clearing, is
            // ignored, and the presenter keeps its previous SelectedItem.
            var item = e.NewValue as DisplayTreeItemViewModel;
            if (item == null)
            {
                return;
            }

            // The presenter is updated before publishing, so the presenter carried in the event
            // args already holds the new item.
            _presenter.SelectedItem = item;
            var args = new SelectedPageChangeEventArgs(_presenter, item.Page, item.Type);
            PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(args);
        }

        private void TreeView_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton != MouseButtonState.Pressed)
            {
                return;
            }

            TreeView tree;
            if (!TryGetTreeViewFromSender(sender, out tree))
            {
                return;
            }

            DisplayTreeItemViewModel item;
            if (!TryGetViewModelFromTreeView(tree, out item))
            {
                return;
            }

            // The menu is built for the tree's current SelectedItem, which may differ from the
            // node under the mouse if the click did not change the selection.
            _presenter.CreateContextMenu(tree, item);
        }

        private void TreeView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeView tree;
            if (!TryGetTreeViewFromSender(sender, out tree))
            {
                return;
            }

            DisplayTreeItemViewModel item;
            if (!TryGetViewModelFromTreeView(tree, out item))
            {
                return;
            }

            // While locked or connected, renaming is forced off instead of being left in its
            // current state.
            if (_presenter.IsLockedOrConnected)
            {
                item.RenamingMode = false;
                return;
            }

            item.ChooseToEnableRenamingMode();
        }

        private static bool TryGetTreeViewFromSender(object sender, out TreeView tree)
        {
            tree = sender as TreeView;
            return tree != null;
        }

        private static bool TryGetViewModelFromTreeView(TreeView tree, out DisplayTreeItemViewModel item)
        {
            item = tree.SelectedItem as DisplayTreeItemViewModel;
            return item != null;
        }

        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(sender is TextBox))
            {
                return;
            }

            var textBox = sender as TextBox;
            string text = textBox.Text;
            // Empty text is left as is, and calls raised by this handler's own write back return
            // here through IsHandlingText.
            if (string.IsNullOrEmpty(text) || IsHandlingText)
            {
                return;
            }

            try
            {
                IsHandlingText = true;
                if (e.Changes != null && e.Changes.Count > 0)
                {
                    int caretIndex;
                    // The helper returns the text fitted to MaxNameLength and a matching caret
                    // index. The box is only rewritten when the result differs, which avoids an
                    // extra change event and a caret jump on every keystroke.
                    string shrunk = DisplayValidationHelper.ShrinkToFitKeyPadControl(text, MaxNameLength, e, out caretIndex);
                    if (string.CompareOrdinal(text, shrunk) != 0)
                    {
                        textBox.Text = shrunk;
                        textBox.CaretIndex = caretIndex;
                    }
                }
            }
            finally
            {
                // Resetting the flag in finally keeps later edits handled even if shrinking
                // throws.
                IsHandlingText = false;
            }
        }
    }
}
