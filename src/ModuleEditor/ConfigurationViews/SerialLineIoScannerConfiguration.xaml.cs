/*
 * Serial-line I/O scanner settings view whose button opens a modal channels assistant. The handler
 * reads the module editor presenter from the data context. Only when its configuration presenter
 * is a SerialLinePresenter does it show a fixed 700 by 500 popup centred on the main window, bound
 * to that presenter's channels assistant.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIoScannerConfiguration.xaml
    /// </summary>
    public partial class SerialLineIoScannerConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineIoScannerConfiguration"/> class.
        /// </summary>
        public SerialLineIoScannerConfiguration()
        {
            this.InitializeComponent();
        }

        private void ChannelsButtonClick(object sender, RoutedEventArgs e)
        {
            // The direct cast needs a ModuleEditorPresenter as data context. For any other
            // configuration presenter, the as-cast gives null and the click does nothing.
            var presenter = ((ModuleEditorPresenter)this.DataContext).PresenterConfiguration as SerialLinePresenter;
            if (presenter != null)
            {
                var popupWindow = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    Height = 500,
                    Width = 700,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                popupWindow.PopupContent = new SerialLineIoScannerChannelsAssistant(popupWindow) { DataContext = presenter.IoScannerChannelsAssistant };
                popupWindow.ShowDialog();
            }
        }
    }
}
