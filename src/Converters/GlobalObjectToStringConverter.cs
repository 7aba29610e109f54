/*
 * Returns the localized text of a GlobalObject of string, taken either directly from the bound
 * value or from the Text of a DynamiqueEnumType. It uses the current UI culture when that culture
 * is available and the object's Default otherwise. It ignores the binding's culture argument and
 * returns null when the value is neither type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.JalneRia.Internationalization;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class GlobalObjectToStringConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string convertedText = null;

            GlobalObject<string> text;

            var dynamicType = value as Common.CommonCore.DynamiqueEnumType;
            if (dynamicType == null)
            {
                text = value as GlobalObject<string>;
            }
            else
            {
                text = dynamicType.Text;
            }

            var currentCulture = CultureInfo.CurrentUICulture;
            
            if (text != null && text.AvailableCultures.Contains(currentCulture))
            {
                convertedText = text[currentCulture];
            }
            else if (text != null)
            {
                convertedText = text.Default;
            }

            return convertedText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
