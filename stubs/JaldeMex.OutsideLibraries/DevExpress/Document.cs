// Stand-in for DevExpress printing (DevExpress.XtraPrinting.Document): the pages and bookmarks
// of a report, as they were given.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// A report's document: its pages and its bookmark tree.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Document"/> class.
        /// </summary>
        public Document()
        {
            this.Pages = new List<Page>();
            this.BookmarkNodes = new BookmarkNodeCollection();
        }

        /// <summary>Gets the pages.</summary>
        public List<Page> Pages { get; private set; }

        /// <summary>Gets the top bookmarks.</summary>
        public BookmarkNodeCollection BookmarkNodes { get; private set; }
    }
}
