using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Used by the ProgramWorkspaceView and its children to ask confirmation to the user.
    /// </summary>
    public static class ProgramViewDialogHelper
    {
        /// <summary>
        /// Ask a user confirmation if he wants to send an online change.
        /// </summary>
        /// <param name="rung">The rung the online change will be sent for.</param>
        /// <returns>True if the user confirms, false otherwise.</returns>
        public static bool ConfirmSendOnlineChanges(RungController rung)
        {
            DialogInformation dialogInfo = new DialogInformation
            {
                Title = LocalizationResources.dlgRemarkTitle,
                Icon = DialogIcon.Question,
                Instruction = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgSendOnlineChange, rung.RungViewModel.DisplayedName),
            };
            dialogInfo.AddButtonItem(new DialogButtonItem() { Result = DialogButtonResult.Yes, Caption = LocalizationResources.lblYes, Description = LocalizationResources.lblYes });
            dialogInfo.AddButtonItem(new DialogButtonItem() { Result = DialogButtonResult.Cancel, Caption = LocalizationResources.lblCancel, Description = LocalizationResources.lblCancel });
            DialogWindow sendOnlineChange = new DialogWindow(Application.Current.MainWindow, dialogInfo);
            bool? result = sendOnlineChange.ShowDialog();

            return result.HasValue && (sendOnlineChange.Result == DialogButtonResult.Yes);
        }

        /// <summary>
        /// Ask a user confirmation to increase the column count for program
        /// </summary>
        /// <returns>True if the user confirms, false otherwise.</returns>
        public static bool ConfirmIncreaseColumnCount()
        {
            DialogButtonResult dialogResult = MessageDialogBox.ShowDialog(
                LocalizationResources.dlgQuestionTitle,
                LocalizationResources.dlgNotEnoughColumn,
                LocalizationResources.dlgNotEnoughColumnQuestion,
                DialogIcon.Question,
                DialogButtons.YesNo
                );
            return dialogResult == DialogButtonResult.Yes;
        }

        /// <summary>
        /// Ask a user confirmation to increase the column count to be able to convert the rung
        /// </summary>
        /// <returns>True if the user confirms, false otherwise.</returns>
        public static bool ConfirmIncreaseColumnCountForConversion(int minColumn)
        {
            DialogButtonResult dialogResult = MessageDialogBox.ShowDialog(
                LocalizationResources.dlgQuestionTitle,
                LocalizationResources.dlgNotEnoughColumn,
                string.Format(LocalizationResources.dlgNotEnoughColumnForConversionQuestion, minColumn),
                DialogIcon.Question,
                DialogButtons.YesNo
                );
            return dialogResult == DialogButtonResult.Yes;
        }

        /// <summary>
        /// Asks a user confirmation to lose changes on disconnection
        /// </summary>
        /// <returns>True if the user confirms, false otherwise.</returns>
        public static bool ConfirmDisconnectLostChanges()
        {   
            DialogInformation dialogInfo = new DialogInformation
            {
                Title = LocalizationResources.WarningPopupTitle,
                Icon = DialogIcon.Question,
                Instruction = LocalizationResources.dlgLooseChangesOnDisconnection,
            };
            dialogInfo.AddButtonItem(new DialogButtonItem() { Result = DialogButtonResult.Yes, Caption = LocalizationResources.lblYes, Description = LocalizationResources.lblYes });
            dialogInfo.AddButtonItem(new DialogButtonItem() { Result = DialogButtonResult.Cancel, Caption = LocalizationResources.lblCancel, Description = LocalizationResources.lblCancel });
            DialogWindow sendOnlineChange = new DialogWindow(Application.Current.MainWindow, dialogInfo);
            bool? result = sendOnlineChange.ShowDialog();

            return result.HasValue && (sendOnlineChange.Result == DialogButtonResult.Yes);
        }
    }
}
