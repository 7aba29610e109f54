using System;
using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The state of the connected controller.
    /// </summary>
    public static class PlcStatusHelper
    {
        /// <summary>
        /// Gets the time of day of the controller's clock, zero without a controller.
        /// </summary>
        public static TimeSpan GetTimeSpanFromPlc()
        {
            var device = ConnectionPollingService.Instance.Device;
            return device != null ? device.ReadClock().TimeOfDay : TimeSpan.Zero;
        }
    }
}
