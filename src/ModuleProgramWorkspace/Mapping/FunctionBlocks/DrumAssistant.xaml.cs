/*
 * Content of the drum assistant dialog, hosted in a popup window that is passed in as its owner.
 * When its DataContext becomes a ProgramWorkspacePresenter, the control keeps that presenter and
 * sets IsEditable from the online read-only rule for the selected drum and mapping type. Closing
 * the owner window by any route other than the two buttons runs the presenter's cancel command. OK
 * applies the drum changes and closes the window only once the selected drum is no longer dirty.
 * Cancel closes the window directly.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Logique d'interaction pour DrumAssistant.xaml
    /// </summary>
    public partial class DrumAssistant : UserControl
    {
        /// <summary>
        /// IsEditable dependency property.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(DrumAssistant), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is editable.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// The popup window that hosts this control. The OK and Cancel buttons close it.
        /// </summary>
        private readonly Window _owner;
        /// <summary>
        /// Set only by the DataContext handler. While it is null, neither button does anything.
        /// </summary>
        private ProgramWorkspacePresenter _presenter;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public DrumAssistant(Window owner)
        {
            InitializeComponent();
            this.DataContextChanged += this.DrumAssistantDataContextChanged;
            _owner = owner;
            if (_owner != null)
            {
                // Catches closes that bypass the buttons, such as Alt+F4, so that unapplied drum
                // edits are discarded.
                _owner.Closing += this.OwnerClosing;
            }
        }

        private void DrumAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is ProgramWorkspacePresenter)
            {
                _presenter = (ProgramWorkspacePresenter)DataContext;

                // Editable is the inverse of read-only, and the check depends on both the selected
                // drum view model and the current mapping type.
                IsEditable = !Behaviors.OnlineGridModificationBehaviour.IsAssistantReadOnly(
                                            _presenter.SelectedDrumVm,
                                            _presenter.SelectedMappingType);

            }
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            //Cancel modification if close the dialog
            if (_presenter != null
                && _presenter.CancelSelectedDrumCommand != null
                && _presenter.CancelSelectedDrumCommand.CanExecute(null))
            {
                _presenter.CancelSelectedDrumCommand.Execute(null);
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                // Apply runs only if the command allows it. Either way, the dirty check below
                // decides whether the dialog may close.
                if (_presenter.ApplySelectedDrumCommand.CanExecute(null))
                {
                    _presenter.ApplySelectedDrumCommand.Execute(null);
                }

                // A drum that is still dirty means the changes were not applied, so the dialog
                // stays open for the user to correct them.
                if (_presenter.SelectedDrumVm != null && _presenter.SelectedDrumVm.Dirty)
                {
                    return;
                }

                // Unhooks Closing first, so that closing after a successful apply does not also
                // run the cancel command.
                _owner.Closing -= this.OwnerClosing;
                _owner.Close();
            }
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                // Unhooks Closing before closing, so the cancel command is not run by this button.
                _owner.Closing -= this.OwnerClosing;
                _owner.Close();
            }
        }
    }
}
