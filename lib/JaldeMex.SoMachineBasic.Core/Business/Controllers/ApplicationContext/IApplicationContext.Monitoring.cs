namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// The state the monitoring views read.
    /// </summary>
    public partial interface IApplicationContext
    {
        /// <summary>
        /// Gets or sets a value indicating whether the connected controller holds the application of the current project:
        /// only then are the project's objects read from it.
        /// </summary>
        bool IsSyncWithPlc { get; set; }

        /// <summary>Gets or sets a value indicating whether the monitored words are shown in hexadecimal.</summary>
        bool AreMonitoredValuesInHexadecimal { get; set; }
    }
}
