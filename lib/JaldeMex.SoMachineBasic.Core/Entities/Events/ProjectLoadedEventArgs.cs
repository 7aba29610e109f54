using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// The project that loads or has loaded.
    /// </summary>
    public class ProjectLoadedEventArgs : EventArgs
    {
        public ProjectLoadedEventArgs(JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicProject project)
        {
            this.Project = project;
        }

        /// <summary>Gets the project.</summary>
        public JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicProject Project { get; private set; }
    }
}
