/*
 * Shows the grid for a text-message send/receive block and opens a modal assistant window for it.
 * When the grid's data context becomes a ProgramWorkspacePresenter with items, its first item is
 * cached as a SendRecvSmsViewModel. That cached model then becomes the data context of both the
 * assistant and the phone-mask context menu. When the assistant closes, the view model may clean
 * its popup state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Com
{
    /// <summary>
    /// Interaction logic for SendRecvSMSConfigurationView.xaml
    /// </summary>
    public partial class SendRecvSMSConfigurationView : FbConfigurationViewBase
    {
        #region Fields

        /// <summary>
        /// Set only by OnDataContextChanged. It stays null until a presenter with items arrives,
        /// and becomes null if that first item is of another type.
        /// </summary>
        private SendRecvSmsViewModel _sendRecvSmsViewModel;

        #endregion

        #region Constructor

        public SendRecvSMSConfigurationView()
        {
            // InitializeComponent must run first, because it assigns dataGrid from the markup.
            InitializeComponent();
            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(dataGrid, new List<int>{10});
            dataGrid.DataContextChanged += OnDataContextChanged;
        }

        #endregion

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // A context that is not a presenter, or has no items, leaves the field unchanged. For
            // example, switching to a presenter with an empty list keeps the old view model.
            ProgramWorkspacePresenter currentPresenter = dataGrid.DataContext as ProgramWorkspacePresenter;
            if (currentPresenter != null && currentPresenter.AllDataObjectsVm.Count > 0)
            {
                _sendRecvSmsViewModel = currentPresenter.AllDataObjectsVm.First() as SendRecvSmsViewModel;
            }
        }

        #region Event Management

        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            ProgramWorkspacePresenter currentPresenter = dataGrid.DataContext as ProgramWorkspacePresenter;
            // With no items, no window opens.
            if (currentPresenter != null && currentPresenter.AllDataObjectsVm.Any())
            {
                var assistantWindow = new UI.Controls.PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 700,
                    Width = 900,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = DisplayModules.Resources.LocalizationResources.lblSMSAssistant
                };

                new HelpSubscriptionHelper(assistantWindow).SubscribeF1ToHelp();

                // The assistant gets the cached view model, not the presenter's current first
                // item.
                assistantWindow.PopupContent = new SMSAssistant(assistantWindow)
                {
                    DataContext = _sendRecvSmsViewModel
                };
                // Subscribed before ShowDialog, which blocks until the window closes.
                assistantWindow.Closing += OnAssistantClosing;
                assistantWindow.ShowDialog();
            }
        }

        private void OnAssistantClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            var assistant = sender as UI.Controls.PopupWindows;
            if (assistant != null)
            {
                var userControl = assistant.PopupContent as SMSAssistant;
                if (userControl != null)
                {
                    var viewModel = userControl.DataContext as SendRecvSmsViewModel;
                    // Cleanup runs only when CancelCommandCanExecute returns true.
                    if (viewModel != null && viewModel.CancelCommandCanExecute())
                    {
                        viewModel.CleanPopupViewModel();
                    }
                }
            }
        }

        private void OnMaskPhoneContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var element = ((FrameworkElement)sender);
            if (element != null && element.ContextMenu != null)
            {
                // A WPF ContextMenu does not inherit its owner's DataContext, so it is set on
                // every opening and picks up the view model cached at that moment.
                element.ContextMenu.DataContext = _sendRecvSmsViewModel;
            }
        }
        #endregion
    }
}
