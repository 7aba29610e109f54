using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// One line of a report section: a text, the diagram of a Grafcet POU or the ladder of a rung.
    /// </summary>
    public class ReportLine
    {
        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets a value indicating whether the line heads a part of its section.</summary>
        public bool IsHeading { get; set; }

        /// <summary>Gets or sets the POU whose diagram the line holds, if any.</summary>
        public ProgramOrganizationUnits DiagramPou { get; set; }

        /// <summary>Gets or sets the rung whose ladder the line holds, if any.</summary>
        public RungEntity DiagramRung { get; set; }

        /// <summary>Gets or sets the height the line takes, in hundredths of an inch; 0 for a text's or a diagram's.</summary>
        public double Height { get; set; }
    }
}
