namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// A boolean option of a sub report, shown as two choices.
    /// </summary>
    public class ParameterBool
    {
        /// <summary>Gets or sets the option's label.</summary>
        public string Label { get; set; }

        /// <summary>Gets or sets the label of the true choice.</summary>
        public string LabelForTrue { get; set; }

        /// <summary>Gets or sets the label of the false choice.</summary>
        public string LabelForFalse { get; set; }

        /// <summary>Gets or sets the option's value while the project holds no choice.</summary>
        public bool DefaultValue { get; set; }
    }
}
