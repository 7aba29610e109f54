using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// An instruction whose two-character literals ('AB') are replaced by place holders, so that its
    /// separators can be split safely, and the literals to put back.
    /// </summary>
    public class ConvertedInstruction
    {
        public string Instruction { get; set; }

        public IDictionary<string, string> ConvertedChars { get; set; }
    }

    /// <summary>
    /// Tests and conversions of the instruction list's values.
    /// </summary>
    public static class Utils
    {
        private static readonly Regex TwoChars = new Regex("'[^']{2}'");

        public static bool IsNumeric(string value, NumberStyles styles)
        {
            double result;
            return value != null && double.TryParse(value.Trim(), styles, CultureInfo.InvariantCulture, out result);
        }

        public static bool IsBool(string value)
        {
            var text = value == null ? string.Empty : value.Trim().ToUpperInvariant();
            return text == "TRUE" || text == "FALSE";
        }

        /// <summary>
        /// Tells whether a value is written in base 16 (16#1F).
        /// </summary>
        public static bool IsHexadecimal(string value)
        {
            return value != null && Regex.IsMatch(value.Trim(), "^16#[0-9A-Fa-f]+$");
        }

        /// <summary>
        /// Tells whether a value is a two-character literal ('AB').
        /// </summary>
        public static bool IsTwoChars(string value)
        {
            return value != null && Regex.IsMatch(value.Trim(), "^'[^']{2}'$");
        }

        /// <summary>
        /// Replaces the two-character literals of an instruction by place holders.
        /// </summary>
        /// <param name="instruction">The instruction.</param>
        /// <param name="keepQuotes">Whether the place holders keep the literals' quotes.</param>
        public static ConvertedInstruction ConvertTwoCharsIntoGuid(string instruction, bool keepQuotes)
        {
            var converted = new Dictionary<string, string>();
            var text = TwoChars.Replace(instruction ?? string.Empty, m =>
            {
                var key = Guid.NewGuid().ToString("N");
                if (keepQuotes)
                {
                    key = "'" + key + "'";
                }

                converted[key] = m.Value;
                return key;
            });
            return new ConvertedInstruction { Instruction = text, ConvertedChars = converted };
        }

        /// <summary>
        /// Puts the two-character literals back in a text.
        /// </summary>
        public static string ConvertBackTwoCharsIntoGuid(IDictionary<string, string> convertedChars, string text)
        {
            return convertedChars.Aggregate(text, (current, pair) => current.Replace(pair.Key, pair.Value));
        }

        /// <summary>
        /// Puts the two-character literals back in several texts.
        /// </summary>
        public static string[] ConvertBackTwoCharsIntoGuid(IDictionary<string, string> convertedChars, string[] texts)
        {
            return texts.Select(t => ConvertBackTwoCharsIntoGuid(convertedChars, t)).ToArray();
        }
    }
}
