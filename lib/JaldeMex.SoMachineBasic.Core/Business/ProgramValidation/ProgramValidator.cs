using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The program check: reads the instruction list of every rung and tells its errors and warnings.
    /// An empty rung is a warning; a ladder element that the instruction list does not write (not
    /// joined), a line the IL reader refuses (IlLine) and a symbol that no object has (in the symbol
    /// list or the object configuration) are errors.
    /// </summary>
    public static class ProgramValidator
    {
        private static readonly Regex SymbolPattern = new Regex(@"^[A-Z_][A-Z0-9_]*$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Checks the whole program and gives its messages, rung by rung.
        /// </summary>
        public static List<ProgramMessage> Validate(SoftwareConfiguration program)
        {
            var symbols = new HashSet<string>(program.Symbols.Select(s => s.Symbol).Concat(ObjectSymbols(program)), StringComparer.OrdinalIgnoreCase);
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
            var unwritten = location.Rung.Language == LanguageType.Ladder ? LadderIlConverter.Unwritten(location.Rung.LadderEntities) : new List<LadderEntity>();
            foreach (var element in unwritten)
            {
                yield return Message(location, 0, MessageLevel.Error, Format("{0} is not joined to the left rail and an output.", LadderIlConverter.Describe(element)));
            }

            if (lines.All(l => IsBlankOrComment(l.Trim())))
            {
                if (unwritten.Count == 0)
                {
                    yield return Message(location, 0, MessageLevel.Warning, "The rung is empty.");
                }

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

            var parsed = IlLine.Parse(line);
            if (parsed.Error != null)
            {
                return parsed.Error;
            }

            var operand = parsed.Operand.Trim();
            return SymbolPattern.IsMatch(operand) && !symbols.Contains(operand) ? Format("Unknown symbol '{0}'.", operand) : null;
        }

        /// <summary>
        /// Gets the symbols given to the objects of the object configuration.
        /// </summary>
        private static IEnumerable<string> ObjectSymbols(SoftwareConfiguration program)
        {
            var objects = new IEnumerable<BaseObject>[]
            {
                program.Timers, program.Counters, program.MemoryBits, program.MemoryWords, program.ConstantWords, program.FastCounters,
                program.Registers, program.Drums, program.ShiftBitRegisters, program.StepCounters, program.Messages, program.ScheduleBlocks,
                program.ReadVarBlocks, program.WriteVarBlocks, program.WriteReadVarBlocks, program.SendRecvSmsBlocks, program.PtoBlocksAndPids
            };
            return objects.SelectMany(o => o).Select(o => o.Symbol).Where(s => !string.IsNullOrEmpty(s));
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
