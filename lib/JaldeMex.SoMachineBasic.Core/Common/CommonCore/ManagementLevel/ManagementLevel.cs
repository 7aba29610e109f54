namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Functional level of an application: the higher, the more features it may use. The display reads the numbers:
    /// 12 the first level it converts its application at, 16 the level of its trend and alarm functions.
    /// </summary>
    public enum ManagementLevel
    {
        Undefined = 0,
        L1 = 1,
        Level4 = 12,
        Level05_Or_More = 16,
        Level06_Or_More = 20,
        ProPlusOEM = 24,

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
        M16384 = Level06_Or_More,

        /// <summary>
        /// The page tree's names: FL3_0 the level from which a one-variable control table has its "active" diagnosis
        /// button (a function beside the Level4 sections of the other pages: the advanced functions' level), FLExpert
        /// the level from which a menu has its down button (the level at which the presenter converts the pages'
        /// buttons, menus included).
        /// </summary>
        FL3_0 = Level05_Or_More,
        FLExpert = Level06_Or_More
    }
}
