// Stand-in for DevExpress printing (DevExpress.XtraReports.UI.XtraReport): a report. Creating its
// document raises BeforePrint (where the report gives its pages and bookmarks to its printing
// system) and AfterPrint; the document is exported to PDF as it was given.
using System;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A report and its document.
    /// </summary>
    public class XtraReport : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XtraReport"/> class (A4, hundredths of an inch).
        /// </summary>
        public XtraReport()
        {
            this.PrintingSystem = new PrintingSystem();
            this.ReportUnit = ReportUnit.HundredthsOfAnInch;
            this.PageWidth = 827;
            this.PageHeight = 1169;
        }

        /// <summary>Raised when the document is being created, before its pages are shown.</summary>
        public event EventHandler BeforePrint;

        /// <summary>Raised when the document is created.</summary>
        public event EventHandler AfterPrint;

        /// <summary>Gets or sets the unit of the page measures.</summary>
        public ReportUnit ReportUnit { get; set; }

        /// <summary>Gets or sets a value indicating whether the pages are in landscape.</summary>
        public bool Landscape { get; set; }

        /// <summary>Gets or sets the page width, in the report's unit.</summary>
        public int PageWidth { get; set; }

        /// <summary>Gets or sets the page height, in the report's unit.</summary>
        public int PageHeight { get; set; }

        /// <summary>Gets or sets the text of the document's root bookmark.</summary>
        public string Bookmark { get; set; }

        /// <summary>Gets the printing system that holds the document.</summary>
        public PrintingSystem PrintingSystem { get; private set; }

        /// <summary>Gets the printing system that holds the document.</summary>
        public PrintingSystemBase PrintingSystemBase
        {
            get { return this.PrintingSystem; }
        }

        /// <summary>
        /// Creates the document anew.
        /// </summary>
        public void CreateDocument(bool buildPagesInBackground)
        {
            this.PrintingSystem.ClearContent();
            this.OnBeforePrint(EventArgs.Empty);
            this.OnAfterPrint(EventArgs.Empty);
        }

        /// <summary>Raises BeforePrint.</summary>
        protected virtual void OnBeforePrint(EventArgs e)
        {
            var handler = this.BeforePrint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Raises AfterPrint.</summary>
        protected virtual void OnAfterPrint(EventArgs e)
        {
            var handler = this.AfterPrint;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Writes the document's pages to a PDF file.
        /// </summary>
        public void ExportToPdf(string path)
        {
            PdfWriter.Write(this.PrintingSystem.Document, this.Bookmark, path);
        }

        /// <summary>Releases the document.</summary>
        public void Dispose()
        {
            this.PrintingSystem.Dispose();
        }
    }
}
