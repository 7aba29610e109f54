// Stand-in for DevExpress printing (DevExpress.XtraPrinting: BookmarkNode, IBookmarkNodeCollection):
// the bookmark tree of a document, as it was given.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// A collection of bookmarks.
    /// </summary>
    public interface IBookmarkNodeCollection : IList<BookmarkNode>
    {
    }

    /// <summary>
    /// A collection of bookmarks.
    /// </summary>
    public class BookmarkNodeCollection : List<BookmarkNode>, IBookmarkNodeCollection
    {
    }

    /// <summary>
    /// A bookmark: a text, the page it leads to, and its children.
    /// </summary>
    public class BookmarkNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkNode"/> class.
        /// </summary>
        public BookmarkNode(string text, int pageIndex, string indices)
        {
            this.Text = text;
            this.PageIndex = pageIndex;
            this.Indices = indices;
            this.Nodes = new BookmarkNodeCollection();
        }

        /// <summary>Gets the text.</summary>
        public string Text { get; private set; }

        /// <summary>Gets the index of the page it leads to.</summary>
        public int PageIndex { get; private set; }

        /// <summary>Gets the path of the bookmark in the tree, its indices joined by ';'.</summary>
        public string Indices { get; private set; }

        /// <summary>Gets the child bookmarks.</summary>
        public IBookmarkNodeCollection Nodes { get; private set; }
    }
}
