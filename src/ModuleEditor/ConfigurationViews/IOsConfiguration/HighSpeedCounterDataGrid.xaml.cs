/*
 * Hosts the counter settings grid with an apply/cancel bar and a per-row button that opens a modal
 * setup dialog. ForceEndEdit pushes pending grid edits through whenever either bar button is
 * clicked and whenever the control unloads. Before the dialog opens, the selected row's dirty
 * flags are snapshotted and the advanced view model is cleaned. Clean state is then put back only
 * where the snapshot showed none. The dialog shares the grid's DataContext, so it edits the same
 * presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public partial class HighSpeedCounterDataGrid
    {
        public HighSpeedCounterDataGrid()
        {
            InitializeComponent();

            //Patch for BRS3893
            Unloaded += ApplyCancelButtons_ApplyButtonClick;

            // Change the with of the header column
            var resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(HSCDatagrid, new List<int> { 5 });
        }

        /// <summary>
        /// Commits the current edit. If committing throws, the edit is cancelled instead and the
        /// exception is dropped, so the grid always leaves edit mode and callers never see the
        /// error.
        /// </summary>
        private void ForceEndEdit()
        {
            try
            {
                HSCDatagrid.EndEdit();
            }
            catch(Exception)
            {
                HSCDatagrid.CancelEdit();
            }
        }

        private void AssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var objectName = (Button)sender;
            // The clicked button's ToolTip is formatted into the localized title, so each row's
            // dialog names its own counter.
            var popUpWindow =
                new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 640.0,
                    Width = 840.0,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = string.Format (LocalizationResources.lblHscAssistant, objectName.ToolTip)
                };

            var hscPresenter = mainGrid.DataContext as HighSpeedCountersPresenter;

            // Patch BRS4725: when user is editing validate if a rise event was triggered.
            // This event allows the deep dirty flags to be updated, in order to apply radiobutton rules.
            // By opening the assistant this behavior is broked. (deep flags are not uopdated).
            // In order to simulate the same situation the follwinf logic is implemented. The values of the flags are retrieved from all within all session.
            // Then the harmfull event is triggered and finally, only if values were false before, they pass to be clean.
            if ((hscPresenter != null) && (hscPresenter.SelectedDataObjectVm != null) && (hscPresenter.SelectedDataObjectVm.HscAdvancedViewModel != null))
            {
                // The flags are read before CleanCurrentViewModel because that call changes them.
                // For example, DeepDirty false, Dirty true and advanced DeepDirty false leaves the
                // row dirty but cleans the advanced model in depth. DeepDirty true skips both
                // restores.
                bool deepDirty = hscPresenter.SelectedDataObjectVm.DeepDirty;
                bool dirty = hscPresenter.SelectedDataObjectVm.Dirty;
                bool advDeepDirty = hscPresenter.SelectedDataObjectVm.HscAdvancedViewModel.DeepDirty;

                hscPresenter.SelectedDataObjectVm.HscAdvancedViewModel.CleanCurrentViewModel();

                if (deepDirty == false)
                {
                    if (dirty == false)
                    {
                        hscPresenter.SelectedDataObjectVm.SetClean();
                    }

                    if (advDeepDirty == false)
                    {
                        hscPresenter.SelectedDataObjectVm.HscAdvancedViewModel.CleanInDepth();
                    }
                }
            }

            // Giving the assistant the grid's DataContext makes its edits land on the same
            // presenter the grid shows.
            popUpWindow.PopupContent =  new HighSpeedCounterAssistant(popUpWindow) { DataContext = mainGrid.DataContext};


            HelpSubscriptionHelper helpSubscription = new HelpSubscriptionHelper(popUpWindow);
            helpSubscription.SubscribeF1ToHelp();

            // ShowDialog blocks until the dialog closes. Help is subscribed beforehand so that F1
            // is handled while the dialog is open.
            popUpWindow.ShowDialog();
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }
    }
}
