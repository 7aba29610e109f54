/*
 * WPF validation rule that accepts text only when it parses as an int within Min to Max, both ends
 * included; otherwise it fails with ErrorMessage formatted with Min as {0} and Max as {1}. For
 * example, with Min 1 and Max 247, "300" fails.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Validations
{
    using System.Diagnostics.CodeAnalysis;

	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    public class IntegerRangeValidation : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int result;

            var message = String.Format(ErrorMessage, Min, Max);

            // Input that is not a string becomes null here, TryParse fails, and the same message
            // is returned.
            if (int.TryParse(value as string, out result))
            {
                if (result >= Min && result <= Max)
                {
                    return new ValidationResult(true, null);
                }

                return new ValidationResult(false, message);
            }
            return new ValidationResult(false, message);
        }
    }
}
