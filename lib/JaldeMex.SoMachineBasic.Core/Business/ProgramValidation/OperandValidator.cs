/*
 * Checks operand text against fixed regular expressions and gives null when it is valid, or an
 * error message. CheckLadderOperand chooses the pattern from the ladder element type, and
 * CheckIlOperand chooses it from the instruction list operator. A bracketed IL operand is checked
 * as an expression before the operator is looked at. Bit operands may also be symbols, which must
 * pass both the identifier pattern and NameRules.Check.
 */
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// Checks the operands of the ladder elements and of the instruction list: the bits that can be
    /// read and written, the labels, the subroutines, the blocks' expressions and the symbols.
    /// </summary>
    public static class OperandValidator
    {
        /// <summary>
        /// Readable bits include %I0.1, %M5, %X3, word bits such as %MW3:X15, and block bits such
        /// as %TM0.Q. TRUE, FALSE, 0 and 1 also match, and letter case is ignored.
        /// </summary>
        private static readonly Regex ReadBit = new Regex(
            @"^(%(I|Q)\d+\.\d+|%(M|S|X)\d+|%(MW|SW|KW|IW|QW)\d+:X\d{1,2}|%(TM|C|FC|R|DR|SBR|SC|HSC|PLS|PWM|READVAR|WRITEVAR|WRITEREADVAR|SENDRECVSMS|MCMOTIONTASK|MCPOWER|MCMOVEABS|MCHOME|MCSETPOS|MCSTOP|MCHALT|MCREADPOS)\d+\.[A-Z]+\d*|TRUE|FALSE|0|1)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Writable bits are a subset of the readable ones. Inputs, step bits, %KW and %IW word
        /// bits, block bits and constants are left out.
        /// </summary>
        private static readonly Regex WriteBit = new Regex(@"^(%Q\d+\.\d+|%(M|S)\d+|%(MW|SW|QW)\d+:X\d{1,2})$", RegexOptions.IgnoreCase);

        private static readonly Regex StepBit = new Regex(@"^%X\d+$", RegexOptions.IgnoreCase);

        private static readonly Regex Label = new Regex(@"^%L\d+$", RegexOptions.IgnoreCase);

        private static readonly Regex Subroutine = new Regex(@"^SR\d+$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The '=' alternative also matches ":=", so "%MW0:=1" matches this pattern too. That is
        /// why the comparison block also rejects anything Operation matches.
        /// </summary>
        private static readonly Regex Comparison = new Regex(@"^\[?[^\[\]]+(<>|<=|>=|=|<|>)[^\[\]]+\]?$");

        private static readonly Regex Operation = new Regex(@"^\[?[^\[\]]+:=[^\[\]]+\]?$");

        private static readonly Regex Block = new Regex(@"^%[A-Z]+\d+$", RegexOptions.IgnoreCase);

        private static readonly Regex Symbol = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>
        /// Checks the operand of a ladder element; returns the error, or null when it is valid.
        /// </summary>
        public static string CheckLadderOperand(ProgramElementTypes type, string operand)
        {
            // A null operand counts as empty and is rejected.
            var text = (operand ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                return "An operand is required";
            }

            switch (type)
            {
                case ProgramElementTypes.NormalContact:
                case ProgramElementTypes.NormallyClosedContact:
                case ProgramElementTypes.RisingEdgeContact:
                case ProgramElementTypes.FallingEdgeContact:
                case ProgramElementTypes.ParallelNormallyOpenContact:
                case ProgramElementTypes.ParallelNormallyClosedContact:
                case ProgramElementTypes.ParallelRisingEdgeContact:
                case ProgramElementTypes.ParallelFallingEdgeContact:
                    return ReadBit.IsMatch(text) || IsSymbol(text) ? null : "Invalid bit address " + text;
                case ProgramElementTypes.Coil:
                case ProgramElementTypes.NegatedCoil:
                case ProgramElementTypes.SetCoil:
                case ProgramElementTypes.ResetCoil:
                    return WriteBit.IsMatch(text) || IsSymbol(text) ? null : "The bit " + text + " can't be written";
                case ProgramElementTypes.SetStepCoil:
                case ProgramElementTypes.ResetStepCoil:
                    return StepBit.IsMatch(text) ? null : "Invalid step " + text;
                case ProgramElementTypes.Jump:
                    return Label.IsMatch(text) ? null : "Invalid label " + text;
                case ProgramElementTypes.CallSubroutine:
                    return Subroutine.IsMatch(text) ? null : "Invalid subroutine " + text;
                case ProgramElementTypes.ComparisonBlock:
                    // For example, "%MW0>5" passes, but "%MW0:=5" matches both patterns and fails
                    // here.
                    return Comparison.IsMatch(text) && !Operation.IsMatch(text) ? null : "Invalid comparison " + text;
                case ProgramElementTypes.OperationBlock:
                    return Operation.IsMatch(text) ? null : "Invalid operation " + text;
                default:
                    // The check depends on the enum order. Types from Timer to SendRecvSMS must
                    // name a block such as %TM0. Any other type accepts any non-empty operand.
                    return type < ProgramElementTypes.Timer || type > ProgramElementTypes.SendRecvSMS || Block.IsMatch(text)
                        ? null : "Invalid function block " + text;
            }
        }

        /// <summary>
        /// Checks the operand of an instruction list operator; returns the error, or null.
        /// </summary>
        public static string CheckIlOperand(string op, string operand)
        {
            // Trim is called without a null check, so the operand must not be null. IlLine passes
            // a regex group value, which is never null.
            var text = operand.Trim();
            if (text.StartsWith("["))
            {
                // A bracketed expression is accepted as either a comparison or an assignment,
                // whatever the operator.
                return Comparison.IsMatch(text) || Operation.IsMatch(text) ? null : "Invalid expression " + text;
            }

            // Trimming '(' makes "AND(" behave like "AND", so every operator that opens a
            // parenthesis falls to the readable-bit default.
            switch (op.TrimEnd('('))
            {
                case "ST":
                case "STN":
                case "S":
                case "R":
                    // Unlike ladder coils, IL stores, sets and resets also accept step bits such
                    // as %X2.
                    return WriteBit.IsMatch(text) || StepBit.IsMatch(text) || IsSymbol(text) ? null : "The bit " + text + " can't be written";
                case "JMP":
                case "JMPC":
                case "JMPCN":
                    return Label.IsMatch(text) ? null : "Invalid label " + text;
                case "SR":
                case "CAL":
                case "CALC":
                case "CALCN":
                    return Subroutine.IsMatch(text) ? null : "Invalid subroutine " + text;
                case "BLK":
                    return Block.IsMatch(text) ? null : "Invalid function block " + text;
                default:
                    return ReadBit.IsMatch(text) || IsSymbol(text) ? null : "Invalid bit address " + text;
            }
        }

        private static bool IsSymbol(string text)
        {
            // The regex first limits symbols to letters, digits and underscores, not starting with
            // a digit. NameRules.Check must then return null.
            return Symbol.IsMatch(text) && NameRules.Check(text, new string[0]) == null;
        }
    }
}
