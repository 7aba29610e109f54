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
        Minimum = L1,

        /// <summary>
        /// The display presenter's names of the levels where its application changes: M2516 the first level it
        /// converts at (the one below M4064), M4064 the level from which the setup application page is the
        /// operating home page (the presenter's Level5OrMore), M16384 the level of its "M6 pages".
        /// </summary>
        M2516 = Level4,
        M4064 = Level05_Or_More,
        M16384 = Level06_Or_More
    }
}
