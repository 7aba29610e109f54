namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    /// <summary>
    /// Provides margin limits.
    /// </summary>
    public static class MarginHelper
    {
        /// <summary>Maximum sum of margins.</summary>
        public const double MAX_MARGIN_SUM_HUNDREDTHS_OF_AN_INCH = 200;
    }
}
