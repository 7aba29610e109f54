namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    #region Using Directives

    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

    #endregion

    /// <summary>
    /// Interaction logic for SerialLineIoScannerChannelAdvancedAssistant.xaml
    /// </summary>
    public partial class SerialLineIoScannerChannelAdvancedAssistant : UserControl
    {
        /// <summary>
        /// The owner
        /// </summary>
        private readonly Window _owner;

        /// <summary>
        /// The view model.
        /// </summary>
        private IoScannerChannelAdvancedAssistantViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineIoScannerChannelAdvancedAssistant"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SerialLineIoScannerChannelAdvancedAssistant(Window owner)
        {
            this.InitializeComponent();
            this.DataContextChanged += this.ChannelAdvancedAssistantDataContextChanged;
            this._owner = owner;

            if (this._owner != null)
            {
                this._owner.Closing += this.OwnerClosing;
            }
        }

        /// <summary>
        /// Handles the DataContextChanged event of the ChannelAdvancedAssistant control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ChannelAdvancedAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as IoScannerChannelAdvancedAssistantViewModel;
            if (viewModel != null)
            {
                this._viewModel = viewModel;
            }
        }

        /// <summary>
        /// Called when [owner closing].
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs" /> instance containing the event data.</param>
        private void OwnerClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this._viewModel != null &&
                this._viewModel.CancelChannelAdvancedAssistantCommand != null &&
                this._viewModel.CancelChannelAdvancedAssistantCommand.CanExecute(null))
            {
                this._viewModel.CancelChannelAdvancedAssistantCommand.Execute(null);
            }
        }

        /// <summary>
        /// Handles the Click event of the OkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            this._owner.Closing -= this.OwnerClosing;
            this._owner.Close();
        }

        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (this._viewModel != null &&
                this._viewModel.CancelChannelAdvancedAssistantCommand != null &&
                this._viewModel.CancelChannelAdvancedAssistantCommand.CanExecute(null))
            {
                this._viewModel.CancelChannelAdvancedAssistantCommand.Execute(null);
                this._owner.Closing -= this.OwnerClosing;
                this._owner.Close();
            }
        }
    }
}
