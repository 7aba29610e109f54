using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// A bookmark of a laid out report: a section's title and the page where it starts.
    /// </summary>
    public class ReportBookmark
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportBookmark"/> class.
        /// </summary>
        public ReportBookmark(string text, int pageIndex)
        {
            this.Text = text;
            this.PageIndex = pageIndex;
            this.Children = new List<ReportBookmark>();
        }

        /// <summary>Gets the text.</summary>
        public string Text { get; private set; }

        /// <summary>Gets the index of the page where the section starts.</summary>
        public int PageIndex { get; private set; }

        /// <summary>Gets the bookmarks of the sub sections.</summary>
        public List<ReportBookmark> Children { get; private set; }
    }
}
