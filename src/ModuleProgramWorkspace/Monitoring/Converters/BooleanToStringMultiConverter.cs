using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// This class convert 2 values to a string:
    /// - the first value is always a boolean to be converted to a string (true or false)
    /// - the second value can be either null (and therefore the result is "true"/"false")
    /// or a string specifying looking if we have a can to extract a bit in it.
    /// </summary>
    public class BooleanToStringMultiConverter : IMultiValueConverter 
    {
        /// <summary>
        /// The value that is a bit extraction source (for example 12 in 12:X1)
        /// </summary>
        private int _bitExtractionSourceValue;

        private bool _isBitExtraction;

        private int _bitIndex;

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            _isBitExtraction = false;
            if (values != null && values.Length > 1 && values[0] != null)
            {
                if(values[0] is bool)
                {
                    return values[0].ToString();
                }

                if(int.TryParse(values[0].ToString(), out _bitExtractionSourceValue))
                {
                    
                    if(values[1] != null && values[1].ToString().ToUpperInvariant().Contains(":X"))
                    {
                        var monitoredVarParts = values[1].ToString().ToUpperInvariant().Split(new[]{":X"}, StringSplitOptions.RemoveEmptyEntries);
                        if (monitoredVarParts.Length == 2 && int.TryParse(monitoredVarParts[1], out _bitIndex))
                        {
                            _isBitExtraction = true;
                            var bitStringValue = ValueTobaseNumberHelper.ExtractBitFromInt32(values[0].ToString(), _bitIndex);
                            if (!string.IsNullOrEmpty(bitStringValue))
                            {
                                // We dont want to convert true to "true"
                                if (bitStringValue.Equals("1")) return true.ToString(CultureInfo.CurrentCulture);
                                return false.ToString(CultureInfo.CurrentCulture);
                            }
                        }
                    }
                }
            }

            return string.Empty;

        }

        /// <summary>
        /// This method doesnt update the monitored value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes ,object parameter, CultureInfo culture)
        {

            if(value != null)
            {
                if (value.ToString().ToLowerInvariant() == "false" || value.ToString().ToLowerInvariant() == "true")
                {
                    var valueToBackConvert = value.ToString().ToLowerInvariant() == "true";

                    if (!_isBitExtraction)
                    {
                        return new object[] { valueToBackConvert, Binding.DoNothing };

                        // In the backward conversion of the binding, this value will be put in the display value,
                        // But space are not allowed in this binding, so we put an arg that has the Donothing instead of the space
                    }

                    if (targetTypes[0] == typeof(short) || targetTypes[0] == typeof(short?))
                    {
                        var int16Result = ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, valueToBackConvert);
                        return new object[] { int16Result, Binding.DoNothing };
                    }

                    if (targetTypes[0] == typeof(ushort) || targetTypes[0] == typeof(ushort?))
                    {
                        var uint16Result = ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, valueToBackConvert);
                        return new object[] { uint16Result, Binding.DoNothing };
                       
                    }

                    var int32Result = ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, valueToBackConvert);
                    return new object[] { int32Result, Binding.DoNothing };
                    
                }
            }
            
            // We need to return a value to be able to remove the Object Reference not set to an instance
            // explicitly happening after a backward conversion happened.
            if (targetTypes[0] == typeof(short) || targetTypes[0] == typeof(short?))
            {
                return new object[] { System.Convert.ToInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }

            if (targetTypes[0] == typeof(ushort) || targetTypes[0] == typeof(ushort?))
            {
                return new object[] { System.Convert.ToUInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }
            return new object[] { _bitExtractionSourceValue, Binding.DoNothing };
        }
        #endregion
    }
}
