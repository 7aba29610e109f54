// Part of the stand-in for DevExpress printing: the PDF export of a document. It writes the text
// bricks of each page with the standard Helvetica fonts and frames the image bricks.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    internal static class PdfWriter
    {
        private const double PointsPerHundredth = 0.72;

        public static void Write(Document document, string title, string path)
        {
            var objects = new List<string>();
            // 1 catalog, 2 pages, 3 font, 4 bold font, 5 info; then a page and its contents per page.
            var pageIds = document.Pages.Select((p, i) => 6 + (2 * i)).ToList();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pageIds.Select(id => id + " 0 R")) + "] /Count " + pageIds.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Title (" + Escape(title ?? string.Empty) + ") >>");
            foreach (var page in document.Pages)
            {
                double width = page.Width * PointsPerHundredth;
                double height = page.Height * PointsPerHundredth;
                var content = new StringBuilder();
                foreach (var brick in page.Bricks)
                {
                    double x = brick.Rect.X * PointsPerHundredth;
                    double bottom = height - (brick.Rect.Bottom * PointsPerHundredth);
                    var text = brick as TextBrick;
                    if (text != null)
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} 9 Tf {1:0.##} {2:0.##} Td ({3}) Tj ET\n",
                            text.Bold ? "F2" : "F1", x, bottom + 3, Escape(text.Text ?? string.Empty));
                    }
                    else
                    {
                        content.AppendFormat(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##} {3:0.##} re S\n",
                            x, bottom, brick.Rect.Width * PointsPerHundredth, brick.Rect.Height * PointsPerHundredth);
                    }
                }

                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>",
                    width, height, objects.Count + 2));
                var stream = content.ToString();
                objects.Add("<< /Length " + Encoding.Latin1.GetByteCount(stream) + " >>\nstream\n" + stream + "endstream");
            }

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
