using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Interaction logic for PidAssistant.xaml
    /// </summary>
    public partial class PidAssistant
    {
        private readonly Window _owner;

        private ProgramWorkspacePresenter _presenter;

        private UIElement _focusElement;

        public PidAssistant(Window owner)
        {
            // Requised to make sur events can be plug.
            InitializeComponent();

            // To handle blink and animation for validated regions in TabItem
            this.DataContextChanged += PidAssistantDataContextChanged;

            _owner = owner;
            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }
        }

        #region Event
        /// <summary>
        /// PidAssistantDataContextChanged data context changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void PidAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is ProgramWorkspacePresenter)
            {
                // Get presenter to handle some event
                _presenter = (ProgramWorkspacePresenter)(this.DataContext);
            }
        }

        /// <summary>
        /// Owner closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args</param>
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            if (_presenter != null && _presenter.CancelSelectedPidCommand != null && _presenter.CancelSelectedPidCommand.CanExecute(null))
            {
                _presenter.CancelSelectedPidCommand.Execute(null);
            }
        }

        /// <summary>
        /// Ok button.
        /// <remarks>Close option window.</remarks>
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        /// <summary>
        /// Cancel button.
        /// <remarks>Close option window.</remarks>
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        /// <summary>
        /// General TabItem loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void GeneralTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Handle its animation.
            if (_presenter != null && _presenter.SelectedPidVm != null && _presenter.SelectedPidVm.PidAdvancedViewModel != null)
            {
                _presenter.SelectedPidVm.PidAdvancedViewModel.Validate((int)TabRegion.Settings);
            }

            if (_focusElement != null)
            {
                _focusElement.Focus();
                _focusElement = null;
            }
        }

        /// <summary>
        /// Input TabItem loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void InputTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Handle its animation.
            if (_presenter != null && _presenter.SelectedPidVm != null && _presenter.SelectedPidVm.PidAdvancedViewModel != null)
            {
                _presenter.SelectedPidVm.PidAdvancedViewModel.Validate((int)TabRegion.Input);
            }

            if (_focusElement != null)
            {
                _focusElement.Focus();
                _focusElement = null;
            }
        }

        /// <summary>
        /// PidTabItem loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void PidTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Handle its animation.
            if (_presenter != null && _presenter.SelectedPidVm != null && _presenter.SelectedPidVm.PidAdvancedViewModel != null)
            {
                _presenter.SelectedPidVm.PidAdvancedViewModel.Validate((int)TabRegion.Pid);
            }

            if (_focusElement != null)
            {
                _focusElement.Focus();
                _focusElement = null;
            }
        }

        /// <summary>
        /// AutoTune TabItem loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void AtTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Handle its animation.
            if (_presenter != null && _presenter.SelectedPidVm != null && _presenter.SelectedPidVm.PidAdvancedViewModel != null)
            {
                _presenter.SelectedPidVm.PidAdvancedViewModel.Validate((int)TabRegion.AutoTune);
            }

            if (_focusElement != null)
            {
                _focusElement.Focus();
                _focusElement = null;
            }
        }

        /// <summary>
        /// Output TabItem loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OutputTabItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Handle its animation.
            if (_presenter != null && _presenter.SelectedPidVm != null && _presenter.SelectedPidVm.PidAdvancedViewModel != null)
            {
                _presenter.SelectedPidVm.PidAdvancedViewModel.Validate((int)TabRegion.Output);
            }

            if (_focusElement != null)
            {
                _focusElement.Focus();
                _focusElement = null;
            }
        }

        /// <summary>
        /// SetPoint mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void SetPointClick(object sender, RoutedEventArgs e)
        {
            if (PidTab.IsEnabled)
            {
                _focusElement = SetPointTextBox;
                PidTab.IsSelected = true;
            }
        }

        /// <summary>
        /// Measure mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void MeasureClick(object sender, RoutedEventArgs e)
        {
            if (InputTab.IsEnabled)
            {
                InputTab.IsSelected = true;
            }
        }

        /// <summary>
        /// Filter mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void FilterClick(object sender, RoutedEventArgs e)
        {
            if (InputTab.IsEnabled)
            {
                InputTab.IsSelected = true;
            }
        }

        /// <summary>
        /// AutoTune mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void AutoTuneClick(object sender, RoutedEventArgs e)
        {
            if (AtTab.IsEnabled)
            {
                AtTab.IsSelected = true;
            }
        }

        /// <summary>
        /// JumpOutput mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void JumpOutputClick(object sender, RoutedEventArgs e)
        {
            if (OutputTab.IsEnabled)
            {
                OutputTab.IsSelected = true;
            }
        }

        /// <summary>
        /// PidController mouse click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void PidControllerClick(object sender, RoutedEventArgs e)
        {
            if (PidTab.IsEnabled)
            {
                PidTab.IsSelected = true;
            }
        }
        #endregion
    }
}
