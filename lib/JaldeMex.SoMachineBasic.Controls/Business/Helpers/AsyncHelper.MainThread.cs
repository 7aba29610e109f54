using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Runs work of a timer or another thread on the user interface's thread.
    /// </summary>
    public static partial class AsyncHelper
    {
        /// <summary>
        /// Runs an action on the main thread: at once when called there, else queued to its dispatcher.
        /// </summary>
        public static void ExecuteActionInMainThread(Action action)
        {
            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
