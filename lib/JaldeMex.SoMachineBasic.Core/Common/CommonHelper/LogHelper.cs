using System.Diagnostics;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Writes messages of an object to the trace.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Writes an information message of an object to the trace.
        /// </summary>
        public static void LogInfo(this object source, string message)
        {
            Trace.TraceInformation("{0}: {1}", source.GetType().Name, message);
        }
    }
}
