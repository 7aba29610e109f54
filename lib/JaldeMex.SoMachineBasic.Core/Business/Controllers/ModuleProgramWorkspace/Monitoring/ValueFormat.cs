using System;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// How a watched value is written and read: a bit as 0/1, a word (16 bits) as a signed decimal,
    /// in hexadecimal, in binary or as its two ASCII characters.
    /// </summary>
    public static class ValueFormat
    {
        public const string Boolean = "Boolean";
        public const string Decimal = "Decimal";
        public const string Hexadecimal = "Hexadecimal";
        public const string Binary = "Binary";
        public const string Ascii = "ASCII";

        /// <summary>Gets the formats of a bit.</summary>
        public static readonly string[] BitFormats = { Boolean };

        /// <summary>Gets the formats of a word.</summary>
        public static readonly string[] WordFormats = { Decimal, Hexadecimal, Binary, Ascii };

        /// <summary>
        /// Writes a value read from the controller in a format.
        /// </summary>
        public static string Format(int value, string format)
        {
            var word = (ushort)value;
            switch (format)
            {
                case Boolean:
                    return value != 0 ? "1" : "0";
                case Hexadecimal:
                    return "16#" + word.ToString("X4", CultureInfo.InvariantCulture);
                case Binary:
                    return "2#" + Convert.ToString(word, 2).PadLeft(16, '0');
                case Ascii:
                    return "'" + new string(new[] { (char)(word >> 8), (char)(word & 0xFF) }.Where(c => c != '\0').ToArray()) + "'";
                default:
                    return ((short)word).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reads a typed value in a format; null when it is not a value of that format (or of 16 bits).
        /// </summary>
        public static int? Parse(string text, string format)
        {
            text = (text ?? string.Empty).Trim();
            try
            {
                switch (format)
                {
                    case Boolean:
                        return text == "1" || string.Equals(text, "TRUE", StringComparison.OrdinalIgnoreCase) ? 1
                            : text == "0" || string.Equals(text, "FALSE", StringComparison.OrdinalIgnoreCase) ? 0 : (int?)null;
                    case Hexadecimal:
                        return (int)Convert.ToUInt16(Strip(text, "16#"), 16);
                    case Binary:
                        return (int)Convert.ToUInt16(Strip(text, "2#"), 2);
                    case Ascii:
                        var chars = text.Trim('\'');
                        if (chars.Length == 0 || chars.Length > 2 || chars.Any(c => c > 0xFF))
                        {
                            return null;
                        }

                        return chars.Length == 1 ? chars[0] : (chars[0] << 8) | chars[1];
                    default:
                        short number;
                        return short.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? (int)(ushort)number : (int?)null;
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static string Strip(string text, string prefix)
        {
            return text.StartsWith(prefix, StringComparison.Ordinal) ? text.Substring(prefix.Length) : text;
        }
    }
}
