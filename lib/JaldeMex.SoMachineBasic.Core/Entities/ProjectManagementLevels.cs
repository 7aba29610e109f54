using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The levels of the project's <see cref="ManagementLevel"/> that the display's page properties name.
    /// </summary>
    public static class ProjectManagementLevels
    {
        /// <summary>
        /// The level from which a page's load-factory event is checked with its button and text events: the highest
        /// level (the OEM's), the one where the setup application becomes editable.
        /// </summary>
        public const ManagementLevel LockedByNotCommunicating = ManagementLevel.ProPlusOEM;
    }
}
