using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The program check: reads the instruction list of every rung and tells its errors and warnings.
    /// An empty rung is a warning; an unknown instruction, a missing operand, a malformed address, an
    /// unclosed operation block and a symbol that no object has are errors.
    /// </summary>
    public static class ProgramValidator
    {
        private static readonly HashSet<string> InstructionsWithOperand = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LD", "LDN", "LDR", "LDF", "AND", "ANDN", "ANDR", "ANDF", "OR", "ORN", "ORR", "ORF", "XOR", "XORN",
            "ST", "STN", "S", "R", "JMP", "JMPC", "JMPCN", "SR", "CAL", "AND(", "OR(", "XOR(", "AND(N", "OR(N", "XOR(N",
            "BLK", "IN", "CU", "CD"
        };

        private static readonly HashSet<string> InstructionsWithoutOperand = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOT", "MPS", "MRD", "MPP", "RET", "RETC", "RETCN", "END", "ENDC", "ENDCN", ")", "NOP", "OUT_BLK", "END_BLK"
        };

        private static readonly Regex ObjectPattern = new Regex(@"^%[A-Z]+\d+(\.[A-Z0-9]+)*(:\d+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex IoPattern = new Regex(@"^%(I|Q|IW|QW)\d", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex SymbolPattern = new Regex(@"^[A-Z_][A-Z0-9_]*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex AddressInBlockPattern = new Regex(@"%[A-Z]+[0-9.A-Z:]*", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Checks the whole program and gives its messages, rung by rung.
        /// </summary>
        public static List<ProgramMessage> Validate(SoftwareConfiguration program)
        {
            var symbols = new HashSet<string>(program.Symbols.Select(s => s.Symbol), StringComparer.OrdinalIgnoreCase);
            var messages = new List<ProgramMessage>();
            foreach (var location in RungLocation.AllRungs(program))
            {
                messages.AddRange(ValidateRung(location, symbols));
            }

            return messages;
        }

        /// <summary>
        /// Checks one rung.
        /// </summary>
        public static IEnumerable<ProgramMessage> ValidateRung(RungLocation location, ICollection<string> symbols)
        {
            var lines = (location.Rung.IlCode ?? string.Empty).Replace("\r", string.Empty).Split('\n');
            if (lines.All(l => IsBlankOrComment(l.Trim())))
            {
                yield return Message(location, 0, MessageLevel.Warning, "The rung is empty.");
                yield break;
            }

            for (int i = 0; i < lines.Length; i++)
            {
                var error = CheckLine(lines[i].Trim(), symbols);
                if (error != null)
                {
                    yield return Message(location, i + 1, MessageLevel.Error, error);
                }
            }
        }

        private static string CheckLine(string line, ICollection<string> symbols)
        {
            if (IsBlankOrComment(line))
            {
                return null;
            }

            if (line.StartsWith("[", StringComparison.Ordinal))
            {
                return CheckOperationBlock(line);
            }

            var parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            var instruction = parts[0];
            var operand = parts.Length > 1 ? parts[1].Trim() : string.Empty;

            if (instruction.EndsWith(":", StringComparison.Ordinal))
            {
                // A label (%L1:) opens the line.
                return ObjectPattern.IsMatch(instruction.TrimEnd(':')) ? null : Format("Invalid label '{0}'.", instruction);
            }

            if (InstructionsWithoutOperand.Contains(instruction))
            {
                return operand.Length == 0 ? null : Format("The instruction {0} takes no operand.", instruction);
            }

            if (!InstructionsWithOperand.Contains(instruction))
            {
                return Format("Unknown instruction '{0}'.", instruction);
            }

            if (operand.Length == 0)
            {
                return Format("The instruction {0} needs an operand.", instruction);
            }

            if (operand.StartsWith("[", StringComparison.Ordinal))
            {
                return CheckOperationBlock(operand);
            }

            if (operand.StartsWith("%", StringComparison.Ordinal))
            {
                return IsValidObject(operand) ? null : Format("Invalid address '{0}'.", operand);
            }

            if (char.IsDigit(operand[0]) || operand[0] == '-')
            {
                return null;
            }

            if (!SymbolPattern.IsMatch(operand) || !symbols.Contains(operand))
            {
                return Format("Unknown symbol '{0}'.", operand);
            }

            return null;
        }

        private static string CheckOperationBlock(string block)
        {
            if (!block.EndsWith("]", StringComparison.Ordinal))
            {
                return Format("The operation block '{0}' is not closed.", block);
            }

            foreach (Match address in AddressInBlockPattern.Matches(block))
            {
                if (!IsValidObject(address.Value))
                {
                    return Format("Invalid address '{0}'.", address.Value);
                }
            }

            return null;
        }

        /// <summary>
        /// An object is %KIND index with optional parts; an input or output needs its module and channel.
        /// </summary>
        private static bool IsValidObject(string text)
        {
            if (!ObjectPattern.IsMatch(text))
            {
                return false;
            }

            var kind = IoPattern.Match(text);
            return !kind.Success || PlcAddress.Parse(text) != null;
        }

        private static bool IsBlankOrComment(string line)
        {
            return line.Length == 0 || line.StartsWith("(*", StringComparison.Ordinal);
        }

        private static string Format(string format, string value)
        {
            return string.Format(CultureInfo.InvariantCulture, format, value);
        }

        private static ProgramMessage Message(RungLocation location, int line, MessageLevel level, string text)
        {
            return new ProgramMessage { Location = location, Line = line, Level = level, Text = text };
        }
    }
}
