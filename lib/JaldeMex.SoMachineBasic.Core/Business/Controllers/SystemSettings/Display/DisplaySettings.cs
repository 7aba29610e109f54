namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Display
{
    /// <summary>
    /// The screen of the remote display, in pixels, that the editor draws a page on. A text line of a page holds
    /// less than 228 pixels (the page properties' rule), a 6-pixel margin each side of a 240-pixel-wide screen.
    /// </summary>
    public static class DisplaySettings
    {
        /// <summary>Gets the width of the screen.</summary>
        public static int DisplayWidth
        {
            get { return 240; }
        }

        /// <summary>Gets the height of the screen.</summary>
        public static int DisplayHeight
        {
            get { return 160; }
        }
    }
}
