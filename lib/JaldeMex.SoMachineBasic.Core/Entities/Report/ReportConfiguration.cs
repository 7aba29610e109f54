using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Report
{
    /// <summary>
    /// The project's report configuration: the sub reports' choices and the page setup.
    /// </summary>
    public class ReportConfiguration : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportConfiguration"/> class.
        /// </summary>
        public ReportConfiguration()
        {
            this.SubReportConfigurations = new ObservableCollection<SubReportConfiguration>();
            this.PageSetup = new PageSetup();
        }

        /// <summary>Gets the choices made for the sub reports.</summary>
        public ObservableCollection<SubReportConfiguration> SubReportConfigurations { get; private set; }

        /// <summary>Gets the page setup.</summary>
        public PageSetup PageSetup { get; private set; }

        /// <summary>
        /// Returns the choice made for a sub report, or null when none was made.
        /// </summary>
        public SubReportConfiguration SearchSubReportConfiguration(Guid id)
        {
            return this.SubReportConfigurations.FirstOrDefault(c => c.Id == id);
        }

        /// <summary>
        /// Tells whether a sub report is printed: a sub report without a choice is.
        /// </summary>
        public bool IsActivated(Guid id)
        {
            var configuration = this.SearchSubReportConfiguration(id);
            return configuration == null || configuration.IsActivated;
        }

        /// <summary>
        /// Returns a sub report's option, or its default while no choice was stored.
        /// </summary>
        public bool GetOption(Guid id, bool defaultValue)
        {
            var configuration = this.SearchSubReportConfiguration(id);
            return configuration == null ? defaultValue : configuration.PrintOnlyUsedData;
        }
    }
}
