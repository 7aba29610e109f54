/*
 * Hosts the system settings page, creates its presenter and serves as the view the presenter calls
 * back into. Tree selection is forwarded to the presenter, except for the root node. Both a page
 * switch and the owner window closing go through AskApplySettingsChanges. That method asks whether
 * to apply the settings and runs the apply or cancel command to match the answer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public partial class SystemSettingsView : UserControl, ISystemSettingsView
    {
        #region variables


        private readonly Window _owner;

        #endregion

        #region constructors

        public SystemSettingsView(Window owner)
        {
            _owner = owner;

            // A null owner is allowed; closing the window then gives no prompt.
            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }

            InitializeComponent();
            // Instantiation of the presenter
            Presenter = new SystemSettingsPresenter {AttachedView = this};

            // The presenter already has this view attached when it becomes the binding source, so
            // a selection made through bindings can reach the prompt.
            DataContext = Presenter;
        }

        #endregion

        #region events

        /// <summary>
        /// Closing is not cancelled here: the user picks apply or cancel, and the window closes
        /// either way.
        /// </summary>
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            AskApplySettingsChanges();
        }


        #endregion

        #region properties

        public SystemSettingsPresenter Presenter { get; private set; }

        #endregion

        #region private methods

        #region events handling

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedEntity = e.NewValue as SystemSettingsTreeItemViewModel;

            if ((selectedEntity != null) && (Presenter != null))
            {
                //The root is not selectable
                if (selectedEntity.Type == SystemSettingsTreeItemType.None)
                {
                    // Marking the event handled leaves the presenter's page unchanged when the
                    // root is clicked.
                    e.Handled = true;
                }
                else
                {
                    Presenter.SelectedSystemSettingsTreeItemType = selectedEntity.Type;
                }
            }
        }

        #endregion

        #region public methods

        public void AskApplySettingsChanges()
        {
            if ((Presenter != null) && (Presenter.ApplyCommand != null) && Presenter.ApplyCommand.CanExecute(null))
            {
                var result = MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle,
                                                         LocalizationResources.dlgApplySettingsChanges,
                                                         DialogIcon.Question,
                                                         DialogButtons.YesNo);

                // Yes runs the apply command; No, or any other result, runs the cancel command, so
                // the answer is always acted upon.
                if (result == DialogButtonResult.Yes)
                {
                    Presenter.ApplyCommand.Execute(null);
                }
                else
                {
                    Presenter.CancelCommand.Execute(null);
                }
            }
        }

        #endregion

        #endregion
    }
}
