/*
 * Converts between symbol-file lines and SymbolEntity objects. Parse splits each line with Split,
 * skips blank lines and a first line that looks like column names, and checks the rest with
 * CheckFields against the symbols already read; errors go into the caller's report list with the
 * line number. Write yields lines built by Join, which quotes fields the same way Split reads
 * them. CheckSymbol holds the symbol name rule and is used by CheckFields and by the callers of
 * this class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The symbol file: a line per object, "address separator symbol [separator comment]", fields in
    /// double quotes when they hold the separator; a first line naming the columns is a header.
    /// </summary>
    public static class SymbolFile
    {
        /// <summary>Longest symbol.</summary>
        public const int MaxSymbolLength = 32;

        /// <summary>
        /// No name can start with '%', so an address such as "%MW0" is always rejected here; length
        /// is checked separately.
        /// </summary>
        private static readonly Regex SymbolPattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.CultureInvariant);

        /// <summary>
        /// Tells why a symbol can't be given, null when it can: it must be a name (letters, digits,
        /// underscores, not a digit first) of at most 32 characters and not an address.
        /// </summary>
        public static string CheckSymbol(string symbol)
        {
            // Null, empty, "1abc" and "%MW0" all fail here and get the "not a valid symbol"
            // message.
            if (string.IsNullOrEmpty(symbol) || !SymbolPattern.IsMatch(symbol))
            {
                return string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid symbol.", symbol);
            }

            // Only names that already match the pattern reach this check, so a 33-character name
            // gets the length message instead.
            return symbol.Length > MaxSymbolLength
                ? string.Format(CultureInfo.InvariantCulture, "The symbol '{0}' is longer than {1} characters.", symbol, MaxSymbolLength)
                : null;
        }

        /// <summary>
        /// Reads the lines of a symbol file; each malformed line (field count, address, symbol, or a
        /// symbol or address already read) is reported with its number and left out.
        /// </summary>
        public static List<SymbolEntity> Parse(IEnumerable<string> lines, char separator, List<ReportMessage> report)
        {
            var symbols = new List<SymbolEntity>();
            int number = 0;
            foreach (var line in lines)
            {
                // Blank lines are counted too, so reported numbers match the lines of the file.
                number++;
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                var fields = Split(line, separator);
                if (number == 1 && !fields[0].Trim().StartsWith("%", StringComparison.Ordinal))
                {
                    continue;
                }

                // The check runs against the symbols accepted so far, so the first occurrence of
                // an address or symbol wins and later ones are reported.
                var error = CheckFields(fields, symbols);
                if (error != null)
                {
                    report.Add(new ReportMessage { Level = DeviceMessageLevel.Error, Message = string.Format(CultureInfo.InvariantCulture, "Line {0}: {1}", number, error) });
                    continue;
                }

                // The address is stored as the parsed address's text, the same form CheckFields
                // compares against.
                symbols.Add(new SymbolEntity
                {
                    Address = PlcAddressText(fields[0]),
                    Symbol = fields[1].Trim(),
                    Comment = fields.Count > 2 ? fields[2].Trim() : string.Empty
                });
            }

            return symbols;
        }

        /// <summary>
        /// Writes symbols as file lines, with the column names first and the comments if asked.
        /// </summary>
        public static IEnumerable<string> Write(IEnumerable<SymbolEntity> symbols, char separator, bool includeHeaders, bool includeComments)
        {
            // The method is a lazy iterator: nothing is written until the result is enumerated.
            // The header has two or three columns to match the rows.
            if (includeHeaders)
            {
                yield return includeComments ? Join(separator, "Address", "Symbol", "Comment") : Join(separator, "Address", "Symbol");
            }

            foreach (var symbol in symbols)
            {
                yield return includeComments ? Join(separator, symbol.Address, symbol.Symbol, symbol.Comment) : Join(separator, symbol.Address, symbol.Symbol);
            }
        }

        private static string CheckFields(IList<string> fields, IList<SymbolEntity> read)
        {
            // A separator inside a quoted field does not count, so a field count outside two or
            // three means the line does not fit the format.
            if (fields.Count < 2 || fields.Count > 3)
            {
                return "Expected an address, a symbol and an optional comment.";
            }

            var address = PlcAddress.Parse(fields[0]);
            if (address == null)
            {
                return string.Format(CultureInfo.InvariantCulture, "'{0}' is not a valid address.", fields[0].Trim());
            }

            var symbol = fields[1].Trim();
            var symbolError = CheckSymbol(symbol);
            if (symbolError != null)
            {
                return symbolError;
            }

            if (read.Any(s => s.Address == address.ToString()))
            {
                return string.Format(CultureInfo.InvariantCulture, "The address '{0}' is already given a symbol.", address);
            }

            // The comparison ignores case, so "Pump" and "PUMP" conflict.
            return read.Any(s => string.Equals(s.Symbol, symbol, StringComparison.OrdinalIgnoreCase))
                ? string.Format(CultureInfo.InvariantCulture, "The symbol '{0}' is already used.", symbol)
                : null;
        }

        private static string PlcAddressText(string field)
        {
            // Called only after CheckFields has confirmed that Parse returns an address.
            return PlcAddress.Parse(field).ToString();
        }

        /// <summary>
        /// For example, %MW0;"a;b";"say ""hi""" splits into %MW0, a;b and say "hi". The last field
        /// is always added, so a line with no separator yields one field.
        /// </summary>
        private static List<string> Split(string line, char separator)
        {
            var fields = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (c == '"')
                {
                    // A doubled quote becomes a literal quote only inside a quoted field;
                    // elsewhere each quote toggles the quoted state.
                    if (quoted && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = !quoted;
                    }
                }
                else if (c == separator && !quoted)
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }

            fields.Add(current.ToString());
            return fields;
        }

        private static string Join(char separator, params string[] fields)
        {
            // A field is quoted, with its quotes doubled, only when it holds the separator or a
            // quote. For example, a;b becomes "a;b" when ';' is the separator. A null field is
            // written as empty.
            return string.Join(separator.ToString(), fields.Select(f =>
                (f ?? string.Empty).IndexOf(separator) >= 0 || (f ?? string.Empty).IndexOf('"') >= 0 ? "\"" + f.Replace("\"", "\"\"") + "\"" : (f ?? string.Empty)));
        }
    }
}
