using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.ReportTool;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Holds the sub report definitions and creates the project's report.
    /// </summary>
    public class ReportManager
    {
        private static readonly ReportManager instance = new ReportManager();

        private ReportManager()
        {
            this.Configuration = ReportManagerConfiguration.CreateDefault();
        }

        /// <summary>Gets the report manager.</summary>
        public static ReportManager Instance
        {
            get { return instance; }
        }

        /// <summary>Gets the sub report definitions.</summary>
        public ReportManagerConfiguration Configuration { get; private set; }

        /// <summary>
        /// Returns the definition of a sub report, or null.
        /// </summary>
        public static SubReport SearchSubReport(Guid id)
        {
            return Instance.Configuration.Search(id);
        }

        /// <summary>
        /// Returns the localized title of a sub report, its default title when its key finds none.
        /// </summary>
        public static string GetTitle(SubReport subReport)
        {
            string title = string.IsNullOrEmpty(subReport.KeyName) ? null : LocalizationResources.ResourceManager.GetString(subReport.KeyName);
            return string.IsNullOrEmpty(title) ? subReport.DefaultTitle : title;
        }

        /// <summary>
        /// Creates the report of the repository's project: the whole report, or the bill of materials.
        /// </summary>
        public SombReport CreateReport(ReportRepositoryBase repository, bool bomOnly)
        {
            return new SombReport(repository, this.Configuration, bomOnly, GetTitle);
        }
    }
}
