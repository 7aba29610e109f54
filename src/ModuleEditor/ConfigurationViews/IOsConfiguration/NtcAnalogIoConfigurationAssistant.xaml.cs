/*
 * Hosts the NTC analog I/O assistant inside an owner window and ties the window's closing to the
 * view model. Closing the owner by any route runs CancelAllCommand on the last
 * NtcAnalogIoViewModel seen as DataContext. The apply button detaches that handler first, so
 * closing after apply does not cancel anything.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for NtcAnalogIoConfigurationAssistant.xaml
    /// </summary>
    public partial class NtcAnalogIoConfigurationAssistant : UserControl
    {
        private readonly Window _owner;

        /// <summary>
        /// This is kept across DataContext changes: a new context of another type leaves the
        /// previous view model in place.
        /// </summary>
        private NtcAnalogIoViewModel _viewModel = null;

        public NtcAnalogIoConfigurationAssistant(Window owner)
        {
            InitializeComponent();
            
            _owner = owner;
            if (_owner != null)
            {
                _owner.Closing += this.OwnerClosing;
            }

            this.DataContextChanged += this.AssistantDataContextChanged;
        }

        #region Methods

        private void AssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as NtcAnalogIoViewModel;

            if (viewModel != null)
            {
                this._viewModel = viewModel;
            }
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            // The command runs only if it exists and CanExecute allows it; otherwise closing
            // proceeds untouched.
            if ((_viewModel != null) && (_viewModel.CancelAllCommand != null) && _viewModel.CancelAllCommand.CanExecute(null))
            {
                _viewModel.CancelAllCommand.Execute(null);
            }
        }
        
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            if (_owner == null)
            {
                return;
            }

            // Unsubscribing before Close stops OwnerClosing from cancelling the changes that were
            // just applied.
            _owner.Closing -= this.OwnerClosing;
            this._owner.Close();
        }

        #endregion
    }
}
