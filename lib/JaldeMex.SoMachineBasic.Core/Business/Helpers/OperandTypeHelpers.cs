using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// What kind of operand an expression is.
    /// </summary>
    public static class OperandTypeHelpers
    {
        private static readonly Regex BitExtraction = new Regex(@"^%[A-Z]+\d+(\.\d+)?:X\d+$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>Tells whether an expression is a bit of a word (%MW3:X5).</summary>
        public static bool IsBitExtraction(string expression)
        {
            return expression != null && BitExtraction.IsMatch(expression.Trim());
        }
    }
}
