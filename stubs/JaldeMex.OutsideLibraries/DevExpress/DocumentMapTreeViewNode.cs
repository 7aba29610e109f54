// Stand-in for DevExpress printing (DevExpress.Xpf.Printing.DocumentMapTreeViewNode): a node of the
// preview's document map, made from a bookmark.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing
{
    /// <summary>
    /// A node of the document map.
    /// </summary>
    public class DocumentMapTreeViewNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentMapTreeViewNode"/> class.
        /// </summary>
        public DocumentMapTreeViewNode(string text, int pageIndex, string indices, IEnumerable<BookmarkNode> children)
        {
            this.Text = text;
            this.PageIndex = pageIndex;
            this.Indices = indices;
            this.Nodes = children.Select(n => new DocumentMapTreeViewNode(n.Text, n.PageIndex, n.Indices, n.Nodes)).ToList();
        }

        /// <summary>Gets the text.</summary>
        public string Text { get; private set; }

        /// <summary>Gets the index of the page the node leads to.</summary>
        public int PageIndex { get; private set; }

        /// <summary>Gets the path of the node's bookmark.</summary>
        public string Indices { get; private set; }

        /// <summary>Gets the child nodes.</summary>
        public List<DocumentMapTreeViewNode> Nodes { get; private set; }
    }
}
