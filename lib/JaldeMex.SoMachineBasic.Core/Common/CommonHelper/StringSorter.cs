/*
 * Walks both names together: runs of digits are compared by numeric value and other characters one
 * at a time, case ignored, by the current culture; the first difference decides, otherwise the
 * longer leftover comes last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Compares names as a reader orders them: case ignored, and the numbers in them by their value
    /// ("Rung 2" before "Rung 10"). A null or empty name comes first.
    /// </summary>
    public class StringSorter : IComparer<string>
    {
        /// <summary>
        /// Compares two names.
        /// </summary>
        public int Compare(string x, string y)
        {
            if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y))
            {
                // Both empty gives 0; only x empty gives 0 - 1 = -1.
                return (string.IsNullOrEmpty(x) ? 0 : 1) - (string.IsNullOrEmpty(y) ? 0 : 1);
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int startX = i, startY = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    var numberX = x.Substring(startX, i - startX).TrimStart('0');
                    var numberY = y.Substring(startY, j - startY).TrimStart('0');
                    // Leading zeros are trimmed, so a longer run is a larger number ("10" beats
                    // "9"); equal lengths compare digit by digit, and "007" ties with "7".
                    var byValue = numberX.Length != numberY.Length
                        ? numberX.Length.CompareTo(numberY.Length)
                        : string.CompareOrdinal(numberX, numberY);
                    if (byValue != 0)
                    {
                        return Math.Sign(byValue);
                    }
                }
                else
                {
                    var byChar = string.Compare(x[i].ToString(), y[j].ToString(), CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                    if (byChar != 0)
                    {
                        return Math.Sign(byChar);
                    }

                    i++;
                    j++;
                }
            }

            // For "Rung" against "Rung 2", the leftovers are 0 and 2, giving -1.
            return Math.Sign((x.Length - i) - (y.Length - j));
        }
    }
}
