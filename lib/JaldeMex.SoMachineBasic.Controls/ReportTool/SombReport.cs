using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.ReportTool
{
    /// <summary>
    /// The project's report: when its document is created, the repository's sections are laid out
    /// on the page setup's paper after a cover and a table of contents, each page gets a footer
    /// with its number, Grafcet POUs get their diagram, ladder rungs their drawing (narrowed
    /// to the page's width), and the sections' bookmarks are given to the document.
    /// </summary>
    public class SombReport : XtraReport
    {
        private const double PixelsPerHundredth = 0.96;
        private readonly ReportRepositoryBase _repository;
        private readonly ReportManagerConfiguration _definitions;
        private readonly bool _bomOnly;
        private readonly Func<SubReport, string> _titleOf;

        /// <summary>
        /// Initializes a new instance of the <see cref="SombReport"/> class.
        /// </summary>
        public SombReport(ReportRepositoryBase repository, ReportManagerConfiguration definitions, bool bomOnly, Func<SubReport, string> titleOf)
        {
            this._repository = repository;
            this._definitions = definitions;
            this._bomOnly = bomOnly;
            this._titleOf = titleOf;
            this.ApplyPageSetup();
        }

        /// <summary>
        /// Lays the project's sections out and gives the pages and bookmarks to the document.
        /// </summary>
        protected override void OnBeforePrint(EventArgs e)
        {
            this.ApplyPageSetup();
            var setup = this._repository.Project.ReportConfiguration.PageSetup;
            string title = string.IsNullOrEmpty(this.Bookmark) ? this._repository.Project.GlobalProperties.ProjectInformations.ProjectName : this.Bookmark;
            var sections = this._repository.GetSections(this._definitions, this._bomOnly, this._titleOf);
            var rungs = new Dictionary<ReportLine, ImageSource>();
            foreach (var section in sections)
            {
                double width = Math.Max(0, setup.PaperWidth - setup.Left - setup.Right - (section.Level * ReportPageLayout.LevelIndent));
                foreach (var line in section.Lines.Where(l => l.DiagramRung != null))
                {
                    var image = this._repository.GetLadderRung(line.DiagramRung);
                    rungs[line] = image;
                    // Hundredths of an inch at 96 pixels an inch, narrowed to the page's width, no taller than the page.
                    double scale = Math.Min(1, width / (image.Width / PixelsPerHundredth));
                    line.Height = Math.Max(ReportPageLayout.LineHeight, Math.Min(setup.PaperHeight - setup.Top - setup.Bottom, image.Height / PixelsPerHundredth * scale));
                }
            }

            var layout = ReportPageLayout.LayoutReport(setup, title ?? string.Empty, LocalizationResources.TOCTitle, sections);

            var document = this.PrintingSystem.Document;
            foreach (var reportPage in layout.Pages)
            {
                var page = new Page(reportPage.Index, setup.PaperWidth, setup.PaperHeight);
                foreach (var placed in reportPage.Lines)
                {
                    var rect = new Rect(placed.Left, placed.Top, placed.Width, placed.Height);
                    if (placed.Line.DiagramPou != null)
                    {
                        var diagram = this._repository.GetFbGrafcetDiagram(placed.Line.DiagramPou, new Size(placed.Width * PixelsPerHundredth, placed.Height * PixelsPerHundredth));
                        page.Bricks.Add(new ImageBrick { Rect = rect, Image = diagram == null ? null : diagram.ImageBuffer });
                    }
                    else if (placed.Line.DiagramRung != null)
                    {
                        // Set at the left of its place, as the page's texts are.
                        var image = rungs[placed.Line];
                        page.Bricks.Add(new ImageBrick { Rect = new Rect(rect.X, rect.Y, Math.Min(rect.Width, rect.Height * image.Width / image.Height), rect.Height), Image = image });
                    }
                    else
                    {
                        page.Bricks.Add(new TextBrick { Rect = rect, Text = placed.Line.Text, Bold = placed.Line.IsHeading });
                    }
                }

                page.Bricks.Add(new TextBrick
                {
                    Rect = new Rect(setup.Left, setup.PaperHeight - setup.Bottom, Math.Max(0, setup.PaperWidth - setup.Left - setup.Right), ReportPageLayout.LineHeight),
                    Text = (string.IsNullOrEmpty(this.Bookmark) ? string.Empty : this.Bookmark + " - ") + (reportPage.Index + 1) + " / " + layout.Pages.Count
                });
                document.Pages.Add(page);
            }

            AddBookmarks(document.BookmarkNodes, layout.Bookmarks, string.Empty);
            base.OnBeforePrint(e);
        }

        private void ApplyPageSetup()
        {
            var setup = this._repository.Project.ReportConfiguration.PageSetup;
            this.ReportUnit = setup.ReportUnit;
            // Tenths of a millimetre: 2.54 a hundredth of an inch.
            double factor = setup.ReportUnit == ReportUnit.TenthsOfAMillimeter ? 2.54 : 1;
            this.PageWidth = (int)Math.Round(setup.PaperWidth * factor);
            this.PageHeight = (int)Math.Round(setup.PaperHeight * factor);
        }

        private static void AddBookmarks(IBookmarkNodeCollection nodes, List<ReportBookmark> bookmarks, string parentIndices)
        {
            for (int i = 0; i < bookmarks.Count; i++)
            {
                string indices = string.IsNullOrEmpty(parentIndices) ? i.ToString() : parentIndices + ";" + i;
                var node = new BookmarkNode(bookmarks[i].Text, bookmarks[i].PageIndex, indices);
                AddBookmarks(node.Nodes, bookmarks[i].Children, indices);
                nodes.Add(node);
            }
        }
    }
}
