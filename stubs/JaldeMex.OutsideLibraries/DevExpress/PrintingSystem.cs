// Stand-in for DevExpress printing (DevExpress.XtraPrinting): the printing system of a report,
// which keeps the document the report gives it.
using System;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Holds a report's document.
    /// </summary>
    public class PrintingSystemBase : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrintingSystemBase"/> class.
        /// </summary>
        public PrintingSystemBase()
        {
            this.Document = new Document();
        }

        /// <summary>Gets the document.</summary>
        public Document Document { get; private set; }

        /// <summary>Gets the document's pages.</summary>
        public System.Collections.Generic.List<Page> Pages
        {
            get { return this.Document.Pages; }
        }

        /// <summary>Empties the document.</summary>
        public void ClearContent()
        {
            this.Document.Pages.Clear();
            this.Document.BookmarkNodes.Clear();
        }

        /// <summary>Empties the document.</summary>
        public void Dispose()
        {
            this.ClearContent();
        }
    }

    /// <summary>
    /// The printing system of a report.
    /// </summary>
    public class PrintingSystem : PrintingSystemBase
    {
    }
}
