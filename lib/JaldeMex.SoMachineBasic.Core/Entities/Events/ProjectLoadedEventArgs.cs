using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The current project was loaded again.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the configuration shows the CPU afterwards.
        /// </summary>
        public bool GoCpuView { get; set; }
    }
}
