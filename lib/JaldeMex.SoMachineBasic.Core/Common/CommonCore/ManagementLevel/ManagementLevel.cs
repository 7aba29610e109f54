namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Functional level of an application: the higher, the more features it may use.
    /// </summary>
    public enum ManagementLevel
    {
        Undefined = 0,
        L1 = 1,
        Level4 = 4,
        Level05_Or_More = 5,
        Level06_Or_More = 6,
        ProPlusOEM = 7,

        /// <summary>The level from which the display offers its advanced functions.</summary>
        RANGE_BFP_ADVANCED_FUNCTIONS = Level05_Or_More,

        /// <summary>The lowest level a project has.</summary>
        Minimum = L1
    }
}
