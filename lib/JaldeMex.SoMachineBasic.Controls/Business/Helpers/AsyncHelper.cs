using System;
using System.Windows;
using System.Windows.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Work on the user interface's thread.
    /// </summary>
    public static class AsyncHelper
    {
        /// <summary>
        /// Runs an action on the application's user interface thread: at once from that thread, else queued to it.
        /// </summary>
        public static void ExecuteActionInMainThread(Action action)
        {
            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher;
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Runs the work waiting on the current thread's dispatcher, down to the background priority
        /// (layout and rendering included), then returns.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
