namespace JaldeMex.Automation.SoMachineBasic.Business.Resources.Display.Label
{
    /// <summary>
    /// The names of the display's own labels that the editor puts on pages (a caption marked as a label names one).
    /// </summary>
    public static class Library
    {
        /// <summary>Gets the label the footer button that shows the alarms carries.</summary>
        public static string AlarmVisuButton
        {
            get { return "ALARM"; }
        }
    }
}
