/*
 * Compares two GDI+ images pixel by pixel, after quick answers for the same reference, a null, or
 * differing sizes.
 */
using System.Drawing;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Questions asked of GDI+ images.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Tells whether two images hold the same pixels.
        /// </summary>
        public static bool AreEqual(Image first, Image second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            // Two nulls already returned true above, so a single null here means unequal.
            if (first == null || second == null || first.Size != second.Size)
            {
                return false;
            }

            // Copies into Bitmap give GetPixel for any Image kind; both copies are disposed on
            // every return.
            using (var a = new Bitmap(first))
            using (var b = new Bitmap(second))
            {
                for (var x = 0; x < a.Width; x++)
                {
                    for (var y = 0; y < a.Height; y++)
                    {
                        // The first differing pixel returns false at once.
                        if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
