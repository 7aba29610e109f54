// Stand-in for DevExpress printing (DevExpress.XtraPrinting: Page, Brick, TextBrick, ImageBrick):
// a page and what is printed on it, measures in hundredths of an inch.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// A page of a document.
    /// </summary>
    public class Page
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class.
        /// </summary>
        public Page(int index, double width, double height)
        {
            this.Index = index;
            this.Width = width;
            this.Height = height;
            this.Bricks = new List<Brick>();
        }

        /// <summary>Gets the page's index.</summary>
        public int Index { get; private set; }

        /// <summary>Gets the paper width.</summary>
        public double Width { get; private set; }

        /// <summary>Gets the paper height.</summary>
        public double Height { get; private set; }

        /// <summary>Gets what is printed on the page.</summary>
        public List<Brick> Bricks { get; private set; }
    }

    /// <summary>
    /// Something printed on a page, in its rectangle.
    /// </summary>
    public abstract class Brick
    {
        /// <summary>Gets or sets the rectangle.</summary>
        public Rect Rect { get; set; }
    }

    /// <summary>
    /// A text printed on a page.
    /// </summary>
    public class TextBrick : Brick
    {
        /// <summary>Gets or sets the text.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets a value indicating whether the text is bold.</summary>
        public bool Bold { get; set; }
    }

    /// <summary>
    /// An image printed on a page.
    /// </summary>
    public class ImageBrick : Brick
    {
        /// <summary>Gets or sets the image.</summary>
        public ImageSource Image { get; set; }
    }
}
