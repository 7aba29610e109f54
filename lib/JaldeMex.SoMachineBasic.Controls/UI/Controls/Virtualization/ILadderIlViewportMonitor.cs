namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Follows the part of a rung (its ladder cells and IL lines) that is on screen, and scrolls it a
    /// ladder row at a time.
    /// </summary>
    public interface ILadderIlViewportMonitor : IViewportMonitor
    {
        /// <summary>
        /// Gets the first ladder row on screen.
        /// </summary>
        int FirstLadderCellDisplayed { get; }

        /// <summary>
        /// Gets the last ladder row on screen.
        /// </summary>
        int LastLadderCellDisplayed { get; }

        /// <summary>
        /// Scrolls a ladder row up or down.
        /// </summary>
        void ChangeLadderCell(bool up, bool particularCell = false);
    }
}
