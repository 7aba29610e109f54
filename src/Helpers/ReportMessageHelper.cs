/*
 * Shows a list of report messages in a modal borderless popup centred on its owner, either as a
 * plain report that may offer saving or as a confirmation dialog whose answer is returned. Both
 * methods build the same PopupWindows, put a ReportView inside it as PopupContent and block in
 * ShowDialog until the popup closes; only the flags given to the view differ.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;

    /// <summary>
    /// The report helper message.
    /// </summary>
    public class ReportMessageHelper
    {
        /// <summary>
        /// Show the report messages.
        /// </summary>
        /// <param name="messages">The list of messages.</param>
        /// <param name="owner">The window owner.</param>
        /// <param name="title">The window title.</param>
        /// <param name="allowSave">If the report is exportable. Default setting is true.</param>
        public static void ShowReportMessages(IEnumerable<ReportMessage> messages, Window owner, string title, bool allowSave = true)
        {
            // The current override cursor is kept so it can be put back after the dialog; the
            // cursor is only touched when allowSave is true, so any cursor the caller set stays in
            // place otherwise.
            Cursor oldCursor = Mouse.OverrideCursor;
            if (allowSave)
            {
                Mouse.OverrideCursor = null;
            }

            var window = new PopupWindows
                             {
                                 Owner = owner,
                                 WindowStyle = WindowStyle.None,
                                 ResizeMode = ResizeMode.NoResize,
                                 WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                 SizeToContent = SizeToContent.WidthAndHeight,
                                 Title = title
                             };

            var uc = new ReportView(window)
                         {
                             AllowSave = allowSave, 
                             Messages = messages
                         };

            window.PopupContent = uc;
            // ShowDialog blocks here until the popup is closed, so the cursor restore below runs
            // only after the user dismisses the report.
            window.ShowDialog();

            if (allowSave)
            {
                Mouse.OverrideCursor = oldCursor;
            }
        }

        /// <summary>
        /// Shows the report messages with Apply and Cancel buttons.
        /// </summary>
        /// <param name="messages">The list of messages.</param>
        /// <param name="owner">The window owner.</param>
        /// <param name="title">The window title.</param>
        /// <param name="allowConfirm">If the report contains Apply and Cancel buttons.</param>
        /// <returns>
        /// An Applied or Cancelled response.
        /// </returns>
        public static bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, Window owner, string title, bool allowConfirm = true)
        {
            var window = new PopupWindows
                             {
                                 Owner = owner,
                                 WindowStyle = WindowStyle.None,
                                 ResizeMode = ResizeMode.NoResize,
                                 WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                 SizeToContent = SizeToContent.WidthAndHeight,
                                 Title = title
                             };

            // With allowConfirm true the view asks for confirmation and its close option is turned
            // off; with false it acts as a plain closable report. Saving is always off in this
            // variant.
            var uc = new ReportView(window)
                         {
                             AllowSave = false, 
                             AllowClose = !allowConfirm,
                             AskConfirmation = allowConfirm, 
                             Messages = messages
                         };

            window.PopupContent = uc;
            window.ShowDialog();
            // Response is read after ShowDialog returns, so it holds whatever the ReportView set
            // while it was open.
            return uc.Response;
        }
    }
}
