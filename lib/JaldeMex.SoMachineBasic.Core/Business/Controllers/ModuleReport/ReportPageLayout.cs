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
        /// Lays out a whole report: a cover page with its title, the table of contents from the
        /// second page (each section's title, indented by depth, and the number of its first
        /// page), then the sections from a new page. The cover and the contents get no bookmark.
        /// </summary>
        public static ReportPageLayout LayoutReport(PageSetup pageSetup, string title, string contentsTitle, IList<ReportSection> sections)
        {
            var alone = new ReportPageLayout(pageSetup);
            alone.Layout(sections);
            var entries = new List<KeyValuePair<string, int>>();
            Flatten(alone.Bookmarks, 0, entries);

            var cover = new ReportSection(null, title, 0) { HasBookmark = false };
            var contents = new ReportSection(null, contentsTitle, 0) { HasBookmark = false, StartsOnNewPage = true };
            foreach (var entry in entries)
            {
                contents.Add(entry.Key);
            }

            var contentsAlone = new ReportPageLayout(pageSetup);
            contentsAlone.Layout(new[] { contents });
            int offset = 1 + (sections.Count > 0 ? contentsAlone.Pages.Count : 0);
            for (int i = 0; i < entries.Count; i++)
            {
                contents.Lines[i].Text = entries[i].Key + "  " + (entries[i].Value + offset + 1);
            }

            var layout = new ReportPageLayout(pageSetup);
            var all = new List<ReportSection> { cover };
            if (sections.Count > 0)
            {
                all.Add(contents);
                sections[0].StartsOnNewPage = true;
                all.AddRange(sections);
            }

            layout.Layout(all);
            return layout;
        }

        private static void Flatten(List<ReportBookmark> bookmarks, int level, List<KeyValuePair<string, int>> entries)
        {
            foreach (var bookmark in bookmarks)
            {
                entries.Add(new KeyValuePair<string, int>(new string(' ', 4 * level) + bookmark.Text, bookmark.PageIndex));
                Flatten(bookmark.Children, level + 1, entries);
            }
        }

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
                    double height = line.Height > 0 ? line.Height : (line.DiagramPou != null || line.DiagramRung != null ? DiagramHeight : LineHeight);
                    // A line always goes on an empty page, even when the margins leave it too little room.
                    bool newSection = line == title && section.StartsOnNewPage;
                    if (page == null || (page.Lines.Count > 0 && (newSection || top + height > bottom)))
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

                if (!section.HasBookmark)
                {
                    continue;
                }

                var bookmark = new ReportBookmark(section.Title, titlePage);
                parents.RemoveRange(Math.Min(section.Level, parents.Count), parents.Count - Math.Min(section.Level, parents.Count));
                (parents.Count == 0 ? this.Bookmarks : parents[parents.Count - 1].Children).Add(bookmark);
                parents.Add(bookmark);
            }
        }
    }
}
