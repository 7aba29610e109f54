namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    using System;

    /// <summary>
    /// Event arguments that identify a help section.
    /// </summary>
    public class HelpSectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the section identifier.
        /// </summary>
        /// <value>The section identifier.</value>
        public string SectionId { get; set; }
    }
}
