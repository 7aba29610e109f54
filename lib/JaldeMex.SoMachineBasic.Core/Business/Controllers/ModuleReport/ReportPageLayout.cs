using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Lays report sections out on pages of the page setup's paper, inside its margins: each line
    /// below the previous one, a new page when the next does not fit above the bottom margin, and a
    /// bookmark per section on the page where its title stands, under its parent section's one.
    /// </summary>
    public class ReportPageLayout
    {
        /// <summary>Height of a text line, in hundredths of an inch.</summary>
        public const double LineHeight = 20;

        /// <summary>Height of a diagram, in hundredths of an inch.</summary>
        public const double DiagramHeight = 400;

        /// <summary>Indent of a sub section, in hundredths of an inch.</summary>
        public const double LevelIndent = 25;

        private readonly PageSetup _pageSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPageLayout"/> class.
        /// </summary>
        public ReportPageLayout(PageSetup pageSetup)
        {
            this._pageSetup = pageSetup;
            this.Pages = new List<ReportPage>();
            this.Bookmarks = new List<ReportBookmark>();
        }

        /// <summary>Gets the pages.</summary>
        public List<ReportPage> Pages { get; private set; }

        /// <summary>Gets the top bookmarks.</summary>
        public List<ReportBookmark> Bookmarks { get; private set; }

        /// <summary>
        /// Lays out the sections, in their order.
        /// </summary>
        public void Layout(IEnumerable<ReportSection> sections)
        {
            double width = this._pageSetup.PaperWidth - this._pageSetup.Left - this._pageSetup.Right;
            double bottom = this._pageSetup.PaperHeight - this._pageSetup.Bottom;
            var parents = new List<ReportBookmark>();
            ReportPage page = null;
            double top = 0;

            foreach (var section in sections)
            {
                var title = new ReportLine { Text = section.Title, IsHeading = true };
                var lines = new List<ReportLine> { title };
                lines.AddRange(section.Lines);
                int titlePage = -1;
                foreach (var line in lines)
                {
                    double height = line.DiagramPou != null ? DiagramHeight : LineHeight;
                    // A line always goes on an empty page, even when the margins leave it too little room.
                    if (page == null || (page.Lines.Count > 0 && top + height > bottom))
                    {
                        page = new ReportPage(this.Pages.Count);
                        this.Pages.Add(page);
                        top = this._pageSetup.Top;
                    }

                    double indent = Math.Min(section.Level * LevelIndent, Math.Max(0, width));
                    page.Lines.Add(new PlacedReportLine { Line = line, Left = this._pageSetup.Left + indent, Top = top, Width = Math.Max(0, width - indent), Height = height });
                    top += height;
                    if (titlePage < 0)
                    {
                        titlePage = page.Index;
                    }
                }

                var bookmark = new ReportBookmark(section.Title, titlePage);
                parents.RemoveRange(Math.Min(section.Level, parents.Count), parents.Count - Math.Min(section.Level, parents.Count));
                (parents.Count == 0 ? this.Bookmarks : parents[parents.Count - 1].Children).Add(bookmark);
                parents.Add(bookmark);
            }
        }
    }
}
