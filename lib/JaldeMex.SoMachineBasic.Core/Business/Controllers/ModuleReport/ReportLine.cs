using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// One line of a report section: a text, or the diagram of a Grafcet POU.
    /// </summary>
    public class ReportLine
    {
        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets a value indicating whether the line heads a part of its section.</summary>
        public bool IsHeading { get; set; }

        /// <summary>Gets or sets the POU whose diagram the line holds, if any.</summary>
        public ProgramOrganizationUnits DiagramPou { get; set; }
    }
}
