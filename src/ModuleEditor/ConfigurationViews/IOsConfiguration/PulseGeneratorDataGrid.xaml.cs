/*
 * Lists the CPU's pulse generators and opens a modal assistant for the row whose button was
 * clicked. The handler first makes that row's view model the presenter's selected item, then gives
 * the assistant the same presenter as its data context, so the assistant edits the row just
 * chosen.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// The pulse generators of the CPU.
    /// </summary>
    public partial class PulseGeneratorDataGrid : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PulseGeneratorDataGrid"/> class.
        /// </summary>
        public PulseGeneratorDataGrid()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The main grid's data context must be a PulseTrainOutputPresenter and the clicked
        /// element's a PulseTrainOutputViewModel. Direct casts throw InvalidCastException on any
        /// other type.
        /// </summary>
        private void AssistantButtonClick(object sender, RoutedEventArgs e)
        {
            ((PulseTrainOutputPresenter)this.mainGrid.DataContext).SelectedDataObjectVm = (PulseTrainOutputViewModel)((FrameworkElement)sender).DataContext;
            var popupWindow = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            popupWindow.PopupContent = new PulseGeneratorAssistant(popupWindow) { DataContext = this.mainGrid.DataContext };
            // ShowDialog blocks until the popup closes.
            popupWindow.ShowDialog();
        }
    }
}
