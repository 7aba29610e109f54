using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// Shows an enumerated value as the enumeration converter does, also when the controller gives it as
    /// its number: the parameter is the enumeration type, or an array of the type and, for the object
    /// type of a COM block, that type's name (whose values are shown as they are named, not through the
    /// resources). A number no value of the type has is shown as the number; a value chosen goes back as
    /// the number when the bound value is one.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToStringValueConverterForMonitoring : IValueConverter
    {
        private readonly EnumToStringValueConverter _enumConverter = new EnumToStringValueConverter();

        /// <summary>
        /// Gets the text of an enumerated value (or of each value of a collection).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumType = GetEnumType(parameter);
            long number;
            if (enumType != null && value != null && !(value is Enum) && (!(value is IEnumerable) || value is string)
                && long.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                value = Enum.ToObject(enumType, number);
                if (!Enum.IsDefined(enumType, value))
                {
                    return number.ToString(CultureInfo.InvariantCulture);
                }
            }

            if (value is Enum && IsShownAsNamed(parameter))
            {
                return value.ToString();
            }

            return _enumConverter.Convert(value, targetType, enumType, culture);
        }

        /// <summary>
        /// Gets the enumerated value of a text, as a number when the bound value is one.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumType = GetEnumType(parameter);
            if (enumType == null)
            {
                return Binding.DoNothing;
            }

            var text = value as string;
            var result = IsShownAsNamed(parameter) && text != null && Enum.IsDefined(enumType, text)
                ? Enum.Parse(enumType, text)
                : _enumConverter.ConvertBack(value, targetType, enumType, culture);
            if (result == null)
            {
                return Binding.DoNothing;
            }

            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            return type.IsPrimitive ? System.Convert.ChangeType(result, type, CultureInfo.InvariantCulture) : result;
        }

        private static Type GetEnumType(object parameter)
        {
            var values = parameter as object[];
            var type = (values != null && values.Length > 0 ? values[0] : parameter) as Type;
            return type != null && type.IsEnum ? type : null;
        }

        private static bool IsShownAsNamed(object parameter)
        {
            var values = parameter as object[];
            return values != null && values.Length > 1 && !string.IsNullOrEmpty(values[1] as string);
        }
    }
}
