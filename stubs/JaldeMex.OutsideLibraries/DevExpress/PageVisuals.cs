// Part of the stand-in for DevExpress printing: draws a page as it was given (text and image
// bricks on white paper, 96 pixels an inch) for the preview and for printing.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.XtraPrinting;
using Page = DevExpress.XtraPrinting.Page;

namespace DevExpress.Xpf.Printing
{
    internal static class PageVisuals
    {
        private const double PixelsPerHundredth = 0.96;

        public static FrameworkElement Create(Page page)
        {
            var canvas = new Canvas { Width = page.Width * PixelsPerHundredth, Height = page.Height * PixelsPerHundredth, Background = Brushes.White, ClipToBounds = true };
            foreach (var brick in page.Bricks)
            {
                FrameworkElement element;
                var text = brick as TextBrick;
                if (text != null)
                {
                    // Every text brick gets a fixed 12-pixel font and takes only its bold flag
                    // from the brick; DevExpress text bricks carry their own font, colors and
                    // borders, which this stub neither has nor draws.
                    element = new TextBlock { Text = text.Text, FontSize = 12, FontWeight = text.Bold ? FontWeights.Bold : FontWeights.Normal, TextTrimming = TextTrimming.CharacterEllipsis };
                }
                else
                {
                    element = new Image { Source = ((ImageBrick)brick).Image, Stretch = Stretch.Uniform };
                }

                element.Width = brick.Rect.Width * PixelsPerHundredth;
                element.Height = brick.Rect.Height * PixelsPerHundredth;
                Canvas.SetLeft(element, brick.Rect.X * PixelsPerHundredth);
                Canvas.SetTop(element, brick.Rect.Y * PixelsPerHundredth);
                canvas.Children.Add(element);
            }

            var size = new Size(canvas.Width, canvas.Height);
            canvas.Measure(size);
            canvas.Arrange(new Rect(size));
            return canvas;
        }
    }

    internal sealed class PagePaginator : DocumentPaginator
    {
        private readonly List<Page> _pages;

        public PagePaginator(List<Page> pages)
        {
            this._pages = pages;
            this.PageSize = pages.Count > 0 ? new Size(pages[0].Width * 0.96, pages[0].Height * 0.96) : new Size(816, 1056);
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override int PageCount
        {
            get { return this._pages.Count; }
        }

        public override Size PageSize { get; set; }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            var visual = PageVisuals.Create(this._pages[pageNumber]);
            var size = new Size(visual.Width, visual.Height);
            return new DocumentPage(visual, size, new Rect(size), new Rect(size));
        }
    }
}
