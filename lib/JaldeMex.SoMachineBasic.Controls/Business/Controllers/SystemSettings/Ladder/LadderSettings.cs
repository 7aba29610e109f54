namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The ladder editor's sizes, and its settings read from <see cref="SystemSettingsStore"/>: the
    /// number of columns and the shortcut set.
    /// </summary>
    public static class LadderSettings
    {
        /// <summary>
        /// The width of a cell of the ladder grid, in pixels.
        /// </summary>
        public const double CellWidth = 90;

        /// <summary>
        /// The height of a cell of the ladder grid, in pixels.
        /// </summary>
        public const double CellHeight = RungSettings.LadderCellHeight;

        public static int ColumnCount
        {
            get { return SystemSettingsStore.Current.LadderEditor.ColumnCount; }
        }

        public static ShortcutSet ShortcutSet
        {
            get { return DefaultShortcutSets.Get(SystemSettingsStore.Current.LadderEditor.ShortcutSetName); }
        }
    }
}
