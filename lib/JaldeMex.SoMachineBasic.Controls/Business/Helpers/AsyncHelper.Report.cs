using System.Windows.Threading;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Work on the user interface's thread.
    /// </summary>
    public static partial class AsyncHelper
    {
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
