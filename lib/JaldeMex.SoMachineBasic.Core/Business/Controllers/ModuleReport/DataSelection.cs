namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The "only the used data" option of a sub report.
    /// </summary>
    public class DataSelection
    {
        /// <summary>Gets or sets the resource key of the option's title.</summary>
        public string KeyName { get; set; }

        /// <summary>Gets or sets the option's value while the project holds no choice.</summary>
        public bool UsedOnlyByDefault { get; set; }
    }
}
