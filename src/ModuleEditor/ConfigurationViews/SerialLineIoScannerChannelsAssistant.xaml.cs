namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    #region Using Directives

    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using Xceed.Wpf.DataGrid;

    #endregion

    /// <summary>
    /// Interaction logic for SerialLineIoScannerChannelsAssistant.xaml
    /// </summary>
    public partial class SerialLineIoScannerChannelsAssistant : UserControl
    {
        /// <summary>
        /// The owner
        /// </summary>
        private readonly Window _owner;

        /// <summary>
        /// The view model.
        /// </summary>
        private IoScannerChannelsAssistantViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineIoScannerChannelsAssistant"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public SerialLineIoScannerChannelsAssistant(Window owner)
        {
            this.InitializeComponent();
            this.DataContextChanged += this.ChannelsAssistantDataContextChanged;
            this._owner = owner;
            if (this._owner != null)
            {
                this._owner.Closing += this.OwnerClosing;
            }
        }

        /// <summary>
        /// Handles the DataContextChanged event of the ChannelsAssistant control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ChannelsAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as IoScannerChannelsAssistantViewModel;
            if (viewModel != null)
            {
                this._viewModel = viewModel;
            }
        }

        /// <summary>
        /// Handles the Closing event of the Owner control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            if (this._viewModel != null &&
                this._viewModel.CancelChannelsAssistantCommand != null &&
                this._viewModel.CancelChannelsAssistantCommand.CanExecute(null))
            {
                this._viewModel.CancelChannelsAssistantCommand.Execute(null);
            }
        }

        /// <summary>
        /// Handles the Click event of the OkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            this.IoScannerChannelsDatagrid.EndEdit();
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
                this._viewModel.CancelChannelsAssistantCommand != null &&
                this._viewModel.CancelChannelsAssistantCommand.CanExecute(null))
            {
                this._viewModel.CancelChannelsAssistantCommand.Execute(null);
                this._owner.Closing -= this.OwnerClosing;
                this._owner.Close();
            }
        }

        /// <summary>
        /// Handles the Click event of the ChannelAdvancedAssistantButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ChannelAdvancedAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var viewModel = IoScannerChannelsDatagrid.DataContext as IoScannerChannelsAssistantViewModel;
            if (viewModel != null)
            {
                var popupWindows = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 700,
                    Width = 900,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = LocalizationResources.lblChannelAssistant
                };
                new HelpSubscriptionHelper(popupWindows).SubscribeF1ToHelp();

                var ioScannerChannel = IoScannerChannelsDatagrid.SelectedItem as IoScannerChannelViewModel;
                if (ioScannerChannel != null)
                {
                    viewModel.Channels[ioScannerChannel.ChannelId].ChannelAdvancedAssistantViewModel.ViewModelBase =
                        viewModel.Channels[ioScannerChannel.ChannelId].ChannelAdvancedAssistantViewModel.Clone() as IoScannerChannelAdvancedAssistantViewModel;

                    popupWindows.PopupContent = new SerialLineIoScannerChannelAdvancedAssistant(popupWindows)
                    {
                        DataContext = viewModel.Channels[ioScannerChannel.ChannelId].ChannelAdvancedAssistantViewModel
                    };

                    popupWindows.ShowDialog();
                }
            }
        }
    }
}
