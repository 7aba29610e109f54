using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The printed part of one sub report: its title, its depth and its lines.
    /// </summary>
    public class ReportSection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSection"/> class.
        /// </summary>
        public ReportSection(SubReport subReport, string title, int level)
        {
            this.SubReport = subReport;
            this.Title = title;
            this.Level = level;
            this.Lines = new List<ReportLine>();
            this.HasBookmark = true;
        }

        /// <summary>Gets or sets a value indicating whether the section starts a new page.</summary>
        public bool StartsOnNewPage { get; set; }

        /// <summary>Gets or sets a value indicating whether the section gets a bookmark.</summary>
        public bool HasBookmark { get; set; }

        /// <summary>Gets the definition of the sub report.</summary>
        public SubReport SubReport { get; private set; }

        /// <summary>Gets the title (the bookmark's text).</summary>
        public string Title { get; private set; }

        /// <summary>Gets the depth of the sub report, 0 for a top one.</summary>
        public int Level { get; private set; }

        /// <summary>Gets the lines.</summary>
        public List<ReportLine> Lines { get; private set; }

        /// <summary>Adds a text, a line for each of its lines.</summary>
        public void Add(string text, bool isHeading = false)
        {
            foreach (var line in (text ?? string.Empty).Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None))
            {
                this.Lines.Add(new ReportLine { Text = line, IsHeading = isHeading });
            }
        }
    }
}
