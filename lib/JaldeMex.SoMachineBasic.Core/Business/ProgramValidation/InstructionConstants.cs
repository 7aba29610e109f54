using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The operators of the instruction list.
    /// </summary>
    public static class InstructionConstants
    {
        /// <summary>
        /// The operators that take no operand.
        /// </summary>
        public static readonly HashSet<string> SingleOperators = new HashSet<string>
        {
            ")", "NOT", "MPS", "MRD", "MPP", "IN", "OUT_BLK", "END_BLK", "END", "ENDC", "ENDCN",
            "RET", "RETC", "RETCN", "NOP", "ENDT"
        };

        /// <summary>
        /// The operators that take an operand; "(" ends the operators that open a parenthesis.
        /// </summary>
        public static readonly HashSet<string> OperandOperators = new HashSet<string>
        {
            "LD", "LDN", "LDR", "LDF", "AND", "ANDN", "ANDR", "ANDF", "OR", "ORN", "ORR", "ORF",
            "XOR", "XORN", "XORR", "XORF", "ST", "STN", "S", "R", "AND(", "ANDN(", "ANDR(", "ANDF(",
            "OR(", "ORN(", "ORR(", "ORF(", "XOR(", "XORN(", "XORR(", "XORF(", "JMP", "JMPC", "JMPCN",
            "SR", "CAL", "CALC", "CALCN", "BLK"
        };

        /// <summary>
        /// Every operator.
        /// </summary>
        public static readonly HashSet<string> ValidOperators = new HashSet<string>(SingleOperators) { };

        static InstructionConstants()
        {
            ValidOperators.UnionWith(OperandOperators);
        }
    }
}
