using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Reflection;

using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// class for managing the localization of enumerations
    /// </summary>
    public class EnumToValueConverter : IValueConverter
    {

        /// <summary>
        /// convert enumeration or list of enumeration values to localized displayed strings
        /// </summary>
        /// <param name="value">enumeration or list of enumeration values</param>
        /// <param name="targetType">Type of the target</param>
        /// <param name="parameter">list of current System.Type values</param>
        /// <param name="culture">current culture</param>
        /// <returns>dictionnary of localized enumrations</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var assembly = typeof(EnumLocalizationHelper);
            object myClassObject = Activator.CreateInstance(assembly);

            if (value != null && value.GetType().IsArray == true)
            {
                var arrayValues = value as Array;

                if (arrayValues != null && arrayValues.Length > 0)
                {
                    var enumType = arrayValues.GetValue(0).GetType();
                    var method = assembly.GetMethod("GetEnumValuesLocalization");
                    var genericMethod = method.MakeGenericMethod(enumType);
                    return genericMethod.Invoke(myClassObject, new object[] { arrayValues });
                }
            }
            else if (value != null)
            {
                var enumType = value.GetType();
                var method = assembly.GetMethod("GetEnumMemberLocalization");
                var genericMethod = method.MakeGenericMethod(enumType);
                return genericMethod.Invoke(myClassObject, new object[] { value });
            }

            return null;
        }
        /// <summary>
        /// extract the value of the enumeration from a localized string
        /// </summary>
        /// <param name="value">localized string</param>
        /// <param name="targetType">Type of the target</param>
        /// <param name="parameter">Type of the enumeration</param>
        /// <param name="culture">current culture</param>
        /// <returns>associated enumeration value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is Type && value is string)
            {
                var assembly = typeof(EnumLocalizationHelper);
                object myClassObject = Activator.CreateInstance(assembly);

                var method = assembly.GetMethod("GetEnumValueFromLocalizationValue");
                var genericMethod = method.MakeGenericMethod(parameter as Type);
                return genericMethod.Invoke(myClassObject, new object[] { value, CultureInfo.CurrentUICulture });
            }

            return null;
        }

    }
}
