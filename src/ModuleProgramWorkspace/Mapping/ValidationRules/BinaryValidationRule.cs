/*
 * WPF validation rule that accepts a string only if it consists entirely of the digits 0 and 1,
 * otherwise returning the localized binary-value error.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.ValidationRules
{
    public class BinaryValidationRule : ValidationRule
    {
        /// <summary>
        /// \A and \Z anchor the whole input, so "1010" passes while "102" and "" fail; \Z also
        /// allows one trailing newline.
        /// </summary>
        private readonly Regex _regex = new Regex(@"\A\b[0-1]+\b\Z", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            // A non-string value throws on the cast, and null makes IsMatch throw
            // ArgumentNullException.
            if (!this._regex.IsMatch((String)value))
            {
                return new ValidationResult(false, LocalizationResources.errorBinaryValue);
            }
            return ValidationResult.ValidResult;
        }
    }
}
