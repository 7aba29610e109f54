namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The rung view's sizes.
    /// </summary>
    public static class RungSettings
    {
        /// <summary>
        /// The height of a rung's header (its status, language, label and name), in pixels.
        /// </summary>
        public const double RungHeaderSize = 26;

        /// <summary>
        /// The height of a cell of the ladder grid, in pixels.
        /// </summary>
        public const double LadderCellHeight = 60;
    }
}
