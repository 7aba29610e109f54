using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Common.Enum
{
    /// <summary>
    /// The levels of the offer, as the display's template chooser names them: levels of the project's
    /// <see cref="ManagementLevel"/>.
    /// </summary>
    public static class SoMBasicOfferManagementType
    {
        /// <summary>The level from which the display's advanced screens are offered: its advanced functions' level.</summary>
        public const ManagementLevel AdvancedHMI = ManagementLevel.RANGE_BFP_ADVANCED_FUNCTIONS;
    }
}
