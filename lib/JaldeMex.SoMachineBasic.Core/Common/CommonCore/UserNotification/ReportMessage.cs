namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Level of a report message.
    /// </summary>
    public enum DeviceMessageLevel
    {
        None,
        Error,
        Warning,
        Information,
        Info = Information
    }

    /// <summary>
    /// One message of a report shown to the user.
    /// </summary>
    public class ReportMessage
    {
        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        public DeviceMessageLevel Level { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Message { get; set; }
    }
}
