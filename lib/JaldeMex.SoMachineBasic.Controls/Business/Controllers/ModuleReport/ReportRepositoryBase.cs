using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Where a report reads the project: the current project's sections, and the diagrams that
    /// only the editors can draw.
    /// </summary>
    public abstract class ReportRepositoryBase
    {
        /// <summary>
        /// Gets the project printed: the current one.
        /// </summary>
        public virtual SoMachineBasicProject Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Returns the sections of the project's report.
        /// </summary>
        public List<ReportSection> GetSections(ReportManagerConfiguration definitions, bool bomOnly, Func<SubReport, string> titleOf)
        {
            return new ReportContentBuilder(this.Project, titleOf).Build(definitions.SubReports, bomOnly);
        }

        /// <summary>
        /// Draws the diagram of a Grafcet POU for the report.
        /// </summary>
        public abstract ReportGrafcetDiagramData GetFbGrafcetDiagram(ProgramOrganizationUnits pouData, Size reportSize);

        /// <summary>
        /// Draws the ladder of a rung for the report, with its function blocks' properties and its footnotes.
        /// </summary>
        public abstract ImageSource GetLadderRung(RungEntity rung);
    }
}
