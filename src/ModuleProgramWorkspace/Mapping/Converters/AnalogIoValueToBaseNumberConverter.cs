namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using Business.Helpers;

    /// <summary>
    /// This class is a Converter to convert int16 value in string base 2 and base N.
    /// </summary>
    public class AnalogIoValueToBaseNumberConverter : IValueConverter
    {
        public Type RealTargetType { get; set; }

        /// <summary>
        /// Conversion int16 value in string base 2 or N
        /// </summary>
        /// <param name="value">Current value that is to produced by the source.</param>
        /// <param name="targetType">Type to convert to.</param>
        /// <param name="parameter">Gives base number or type.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>int16 value in string base 2 or N preceded by #base character</returns>
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            int temp;
            if (value == null
                || (!(value is int) && !(value is short) && !(value is uint) && !(value is ushort)
                    && !int.TryParse(value.ToString(), out temp)))
            {
                return value;
            }
            // by default base number is 2
            string baseInfo = "2#";
            int baseNumber = 2;
            var typeInfo = string.Empty;
            if (parameter is int)
            {
                baseNumber = (int)parameter;
                if (baseNumber == 16)
                {
                    baseInfo = "16#";
                }
            }
            else
            {
                typeInfo = parameter as string;
            }

            int valueResult;
            var temporaryValue = value as string;
            if (temporaryValue != null && int.TryParse(temporaryValue, out valueResult))
            {
                RealTargetType = typeof(int);
                return baseInfo + ValueTobaseNumberHelper.ConvertFromInt32(value.ToString(), baseNumber);
            }

            if (!string.Equals(typeInfo, "short") && !string.Equals(typeInfo, "ushort"))
            {
                if (value is uint)
                {
                    RealTargetType = typeof(uint);
                    value = BitConverter.ToInt32(BitConverter.GetBytes((uint)value), 0);
                }
                else
                {
                    RealTargetType = typeof(int);
                }
                if (value is int)
                {
                    return baseInfo + ValueTobaseNumberHelper.ConvertFromInt32(value.ToString(), baseNumber);
                }
            }

            // Allow unsigned represention in case valuetype is ushort (for Uint16 values)
            if ((value is ushort) || string.Equals(typeInfo, "ushort"))
            {
                try
                {
                    RealTargetType = typeof(ushort);
                    value = BitConverter.ToInt16(BitConverter.GetBytes(System.Convert.ToUInt16(value, culture)), 0);
                }
                catch (Exception)
                {
                    RealTargetType = typeof(short);
                    value = BitConverter.ToInt32(BitConverter.GetBytes(System.Convert.ToInt32(value, culture)), 0);
                }
            }
            else if ((value is short) || string.Equals(typeInfo, "short"))
            {
                RealTargetType = typeof(short);
            }
            return baseInfo + ValueTobaseNumberHelper.ConvertFromInt16(value.ToString(), baseNumber);
        }

        /// <summary>
        /// Conversion string base 2 or N predeled by #base charcter to int16 value
        /// </summary>
        /// <param name="value">Current value that is to produced by the source.</param>
        /// <param name="targetType">Type to convert to.</param>
        /// <param name="parameter">Gives the base number.</param>
        /// <param name="culture">The culture information.</param>
        /// <returns>value to convert</returns>
        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            var baseNumber = 2;
            // Ignoring if string starts with 16# part
            if (value.ToString().StartsWith("16#"))
            {
                value = value.ToString().Substring(3);
            }

            // Ignoring if string starts with 2# part
            if (value.ToString().StartsWith("2#"))
            {
                value = value.ToString().Substring(2);
            }

            if (parameter is int)
            {
                baseNumber = (int)parameter;
            }

            var valueToConvert = value.ToString().ToUpper(CultureInfo.InvariantCulture);
            try
            {
                if (targetType == typeof(short) || targetType == typeof(ushort)
                    || targetType == typeof(short?) || targetType == typeof(ushort?)
                    || (targetType == typeof(object) && (RealTargetType == typeof(short)
                                                         || RealTargetType == typeof(ushort))))
                {
                    var tempValue = System.Convert.ToInt16(valueToConvert, baseNumber);
                    if (targetType == typeof(short) || targetType == typeof(short?)
                        || (targetType == typeof(object) && RealTargetType == typeof(short)))
                    {
                        return tempValue;
                    }
                    var tempResult = (ushort)tempValue;
                    return tempResult;
                }

                var outputInt = System.Convert.ToInt32(valueToConvert, baseNumber);
                if (targetType == typeof(int) || targetType == typeof(int?)
                    || (targetType == typeof(object) && RealTargetType == typeof(int)))
                {
                    return outputInt;
                }

                var tempReturn = (uint)outputInt;
                return tempReturn;
            }
            catch (Exception)
            {
                // unset value should be returned in case of Convert back so that the UI value will
                // preserve the existing state.
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
