/*
 * Converts empty or null strings into the localized "none" label for display, either as a single
 * string or element by element for an ObservableCollection<string>. On the way back it turns that
 * label into an empty string. Values of any other type, and null, pass through Convert unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class EmptyValueToStringNoneConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null
                && value is ObservableCollection<string>)
            {
                var strList = (ObservableCollection<string>)value;
                // A new collection is built, so the bound source collection is never modified. For
                // example, {"A", "", null} becomes {"A", none, none}.
                var newStrList = new ObservableCollection<string>();

                foreach (var toConvert in strList)
                {
                    newStrList.Add(!string.IsNullOrEmpty(toConvert)
                         ? toConvert
                         : Resources.LocalizationResources.lblNone);
                }

                return newStrList;
            }

            if (value != null
                && value is string)
            {
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    return Resources.LocalizationResources.lblNone;
                }
                return value;
            }

            return value;
        }

        /// <summary>
        /// Only single strings are converted back. Text equal to the none label, and any null or
        /// non-string value, becomes string.Empty; every other string is returned as is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null
                && value is string)
            {
                if (value.ToString() != Resources.LocalizationResources.lblNone)
                {
                    return value.ToString();
                }
                return string.Empty;
            }

            return string.Empty;
        }

        #endregion
    }
}
