/*
 * Converts a bound value to the text "0" or "1" for display and turns an edited "0" or "1" back
 * into a value for the source. A bool source is shown directly. An integer source paired with an
 * expression such as "%MW10:X3" is shown as that one bit. The fields carry the source integer, the
 * bit index and the mode from the last Convert call into ConvertBack, which rebuilds the integer
 * with that bit changed. ConvertBack is correct only when it follows a Convert call on the same
 * converter instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// Bindings that share one instance of this converter also share the fields below, so each
    /// Convert call overwrites the state the next ConvertBack reads.
    /// </summary>
    public class BooleanToNumericMultiConverter : IMultiValueConverter
    {
        string _bitExtractionExpression;
        int _bitExtractionSourceValue;
        bool _isBitExtraction;
        int _bitIndex;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The mode is reset on every call, so ConvertBack treats the value as a bool unless
            // this call succeeds as a bit extraction.
            _isBitExtraction = false;

            // Result: 0/1, FALSE/TRUE
            if (values != null && values.Length > 1 && values[0] != null)
            {
                var firstValue = values[0];

                if (firstValue is bool)
                {
                    return Convert((bool)values[0]);
                }

                if (values[1] != null)
                {
                    // Worked example: "%mw10:x3" becomes "%MW10:X3" and splits on ":X" into
                    // "%MW10" and "3", giving bit index 3. A failed int.TryParse leaves the stored
                    // source value at 0.
                    _bitExtractionExpression = values[1].ToString().ToUpperInvariant();
                    if (int.TryParse(firstValue.ToString(), out _bitExtractionSourceValue) && _bitExtractionExpression.Contains(":X"))
                    {
                        string[] operands = _bitExtractionExpression.Split(new string[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                        // Anything other than exactly one ":X" between two non-empty parts, such
                        // as "A:X1:X2", falls through to the empty result.
                        if (operands.Length == 2 && int.TryParse(operands[1], out _bitIndex))
                        {
                            _isBitExtraction = true;
                            return ValueTobaseNumberHelper.ExtractBitFromInt32(firstValue.ToString(), _bitIndex);
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// An edited "0" or "1" either goes straight back as a bool or is written into the
        /// remembered integer with one bit replaced. Any other input sends back the remembered
        /// integer unchanged. The second binding, which holds the expression, always gets
        /// Binding.DoNothing.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Target Types: System.Int16, BOOL
            if (value != null)
            {
                // Flip logic...
                if (value.ToString() == "0" || value.ToString() == "1")
                {
                    bool toSet = value.ToString() == "1";
                    if (!_isBitExtraction)
                    {
                        return new object[] { toSet, Binding.DoNothing };
                    }

                    // The integer type written back follows the first target type. Example: a
                    // source of 5, bit index 1 and an input of "1" give 7 with bit 1 set.
                    if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
                    {
                        var conv = ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, toSet);
                        return new object[] { conv, Binding.DoNothing };
                    }
                    else if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
                    {
                        var conv = ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, toSet);
                        return new object[] { conv, Binding.DoNothing };
                    }
                    else
                    {
                        var conv = ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, toSet);
                        return new object[] { conv, Binding.DoNothing };
                    }
                }
            }

            // In case of CONVERSION...
            if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
            {
                // System.Convert.ToInt16 and ToUInt16 throw OverflowException when the stored
                // integer lies outside that type's range.
                return new object[] { System.Convert.ToInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }
            else if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
            {
                return new object[] { System.Convert.ToUInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }

            return new object[] { _bitExtractionSourceValue, Binding.DoNothing };
        }

        /// <summary>
        /// Called from Convert for bool sources; it shows true as "1" and false as "0".
        /// </summary>
        private string Convert(bool value)
        {
            if (!value)
            {
                return "0";
            }
            return "1";
        }
    }
}
