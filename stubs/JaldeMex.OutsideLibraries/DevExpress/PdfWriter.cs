// Part of the stand-in for DevExpress printing: the PDF export of a document. It writes the text
// bricks of each page with the standard Helvetica fonts and the image bricks' pixels (on white paper,
// fitted in their rectangle as the printed page shows them).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal static class PdfWriter
    {
        private const double PointsPerHundredth = 0.72;

        public static void Write(Document document, string title, string path)
        {
            var objects = new List<string>();
            var images = new List<string>();
            // 1 catalog, 2 pages, 3 font, 4 bold font, 5 info; then a page and its contents per page; then the images.
            var pageIds = document.Pages.Select((p, i) => 6 + (2 * i)).ToList();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pageIds.Select(id => id + " 0 R")) + "] /Count " + pageIds.Count + " >>");
            // Text is written only with the standard Helvetica and Helvetica-Bold fonts, not
            // embedded, and Escape turns characters outside Latin-1 into '?'; the DevExpress PDF
            // export writes the bricks' own fonts and embeds them by default.
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Title (" + Escape(title ?? string.Empty) + ") >>");
            foreach (var page in document.Pages)
            {
                double width = page.Width * PointsPerHundredth;
                double height = page.Height * PointsPerHundredth;
                var content = new StringBuilder();
                var xObjects = new StringBuilder();
                foreach (var brick in page.Bricks)
                {
                    double x = brick.Rect.X * PointsPerHundredth;
                    double bottom = height - (brick.Rect.Bottom * PointsPerHundredth);
                    var text = brick as TextBrick;
                    if (text != null)
                    {
                        // Each text is one line at a fixed 9 points, set 3 points above the bottom
                        // of its rectangle, and it is neither wrapped nor clipped to the
                        // rectangle's width, while the preview trims it there with an ellipsis.
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} 9 Tf {1:0.##} {2:0.##} Td ({3}) Tj ET\n",
                            text.Bold ? "F2" : "F1", x, bottom + 3, Escape(text.Text ?? string.Empty));
                    }
                    else
                    {
                        var pixels = Pixels(((ImageBrick)brick).Image);
                        if (pixels == null)
                        {
                            continue;
                        }

                        // Fitted whole in the rectangle and centred, as the preview's uniform image.
                        double boxWidth = brick.Rect.Width * PointsPerHundredth;
                        double boxHeight = brick.Rect.Height * PointsPerHundredth;
                        double scale = System.Math.Min(boxWidth / pixels.PixelWidth, boxHeight / pixels.PixelHeight);
                        double imageWidth = pixels.PixelWidth * scale;
                        double imageHeight = pixels.PixelHeight * scale;
                        string name = "Im" + images.Count;
                        xObjects.AppendFormat(CultureInfo.InvariantCulture, "/{0} {1} 0 R ", name, 6 + (2 * pageIds.Count) + images.Count);
                        images.Add(Image(pixels));
                        content.AppendFormat(CultureInfo.InvariantCulture, "q {0:0.##} 0 0 {1:0.##} {2:0.##} {3:0.##} cm /{4} Do Q\n",
                            imageWidth, imageHeight, x + ((boxWidth - imageWidth) / 2), bottom + ((boxHeight - imageHeight) / 2), name);
                    }
                }

                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> /XObject << {3}>> >> /Contents {2} 0 R >>",
                    width, height, objects.Count + 2, xObjects));
                var stream = content.ToString();
                objects.Add("<< /Length " + Encoding.Latin1.GetByteCount(stream) + " >>\nstream\n" + stream + "endstream");
            }

            objects.AddRange(images);

            using (var output = new MemoryStream())
            {
                var encoding = Encoding.Latin1;
                var offsets = new List<long>();
                WriteText(output, encoding, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(output.Position);
                    WriteText(output, encoding, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }

                long xref = output.Position;
                var table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                {
                    table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
                }

                table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R /Info 5 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                WriteText(output, encoding, table.ToString());
                File.WriteAllBytes(path, output.ToArray());
            }
        }

        /// <summary>
        /// The image's pixels in 32 bits (a drawing is rendered at 96 pixels an inch); null without an image.
        /// </summary>
        private static BitmapSource Pixels(ImageSource image)
        {
            var bitmap = image as BitmapSource;
            if (bitmap == null && image != null && image.Width >= 1 && image.Height >= 1)
            {
                var visual = new DrawingVisual();
                using (var context = visual.RenderOpen())
                {
                    context.DrawImage(image, new Rect(0, 0, image.Width, image.Height));
                }

                var rendered = new RenderTargetBitmap((int)image.Width, (int)image.Height, 96, 96, PixelFormats.Pbgra32);
                rendered.Render(visual);
                bitmap = rendered;
            }

            return bitmap == null || bitmap.PixelWidth == 0 || bitmap.PixelHeight == 0 ? null : new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);
        }

        /// <summary>
        /// An image object of the pixels: RGB laid on the white paper by their opacity, compressed.
        /// </summary>
        private static string Image(BitmapSource pixels)
        {
            int width = pixels.PixelWidth;
            int height = pixels.PixelHeight;
            var bgra = new byte[width * height * 4];
            pixels.CopyPixels(bgra, width * 4, 0);
            var rgb = new byte[width * height * 3];
            for (int i = 0, j = 0; i < bgra.Length; i += 4, j += 3)
            {
                int alpha = bgra[i + 3];
                rgb[j] = (byte)(((bgra[i + 2] * alpha) + (255 * (255 - alpha))) / 255);
                rgb[j + 1] = (byte)(((bgra[i + 1] * alpha) + (255 * (255 - alpha))) / 255);
                rgb[j + 2] = (byte)(((bgra[i] * alpha) + (255 * (255 - alpha))) / 255);
            }

            using (var packed = new MemoryStream())
            {
                using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal))
                {
                    zlib.Write(rgb, 0, rgb.Length);
                }

                var data = packed.ToArray();
                return string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /XObject /Subtype /Image /Width {0} /Height {1} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode /Length {2} >>\nstream\n",
                    width, height, data.Length) + Encoding.Latin1.GetString(data) + "\nendstream";
            }
        }

        private static void WriteText(Stream output, Encoding encoding, string text)
        {
            var bytes = encoding.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '(' || c == ')' || c == '\\')
                {
                    result.Append('\\').Append(c);
                }
                else if (c < 32 || c > 255)
                {
                    result.Append('?');
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }
    }
}
