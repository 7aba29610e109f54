using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker
{
    /// <summary>
    /// The rules of the names of the program's elements (POUs, rungs, watch lists).
    /// </summary>
    public static class NameRules
    {
        /// <summary>
        /// The longest name allowed.
        /// </summary>
        public const int MaxLength = 32;

        private static readonly HashSet<string> ReservedWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LD", "LDN", "LDR", "LDF", "ST", "STN", "S", "R", "AND", "ANDN", "OR", "ORN", "XOR", "XORN",
            "NOT", "JMP", "JMPC", "JMPCN", "SR", "RET", "RETC", "RETCN", "END", "ENDC", "ENDCN", "IN", "OUT",
            "BLK", "END_BLK", "MPS", "MRD", "MPP", "TRUE", "FALSE", "NOP", "CAL", "OPERATE", "TON", "TOF", "TP"
        };

        /// <summary>
        /// Tells why a name is refused, or null when it is allowed. An empty name is allowed.
        /// </summary>
        /// <param name="name">The name to check.</param>
        /// <param name="otherNames">The names of the other elements of the same kind.</param>
        public static string Check(string name, IEnumerable<string> otherNames)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            if (name.Length > MaxLength)
            {
                return string.Format("The name '{0}' is longer than {1} characters.", name, MaxLength);
            }

            if (ReservedWords.Contains(name.Trim()))
            {
                return string.Format("'{0}' is a reserved word.", name);
            }

            if (otherNames.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format("The name '{0}' is already used.", name);
            }

            return null;
        }
    }
}
