/*
 * Produces display text for enum values by looking up each value's StringEnum string, using that
 * string as a key into LocalizationResources, and falling back step by step when a lookup is
 * empty. ConvertBack reverses this for the enum Type passed as the converter parameter, trying
 * member names, then StringEnum strings, then localized resource values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    [ValueConversion(typeof(Enum), typeof(String))]
    public class EnumToStringValueConverter : IValueConverter
    {
        /// <summary>
        /// Fallback order: with no StringEnum string, the enum member name is used. With a string
        /// that is not a resource key or maps to empty text, the raw string is used. Otherwise the
        /// localized resource text is returned.
        /// </summary>
        private string GetDisplayedEnumValue(Enum enumValue)
        {
            string stringValue = StringEnum.GetStringValue(enumValue);
            if (string.IsNullOrEmpty(stringValue))
            {
                return Enum.GetName(enumValue.GetType(), enumValue);
            }
            var resultDisplay = LocalizationResources.ResourceManager.GetString(stringValue);
            if (string.IsNullOrEmpty(resultDisplay))
            {
                return stringValue;
            }

            return resultDisplay;
        }

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Sequence handling happens only when the target type is exactly IEnumerable. A single
            // non-enum element makes the whole result an empty string rather than a partial array.
            if ((targetType.Equals(typeof(System.Collections.IEnumerable))))
            {
                List<String> collection = new List<string>();
                var ev = value as System.Collections.IEnumerable;
                var enumerator = ev.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current.GetType().IsEnum)
                    {
                        return string.Empty;
                    }
                    collection.Add(GetDisplayedEnumValue(enumerator.Current as Enum));
                }
                return collection.ToArray();
            }

            // Non-enum scalar values fall through to an empty string.
            if (value.GetType().IsEnum)
            {
                return GetDisplayedEnumValue(value as Enum);

            }

            return string.Empty;
        }

        /// <summary>
        /// Needs the target enum Type as the converter parameter; without it, or with empty text,
        /// the result is null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            if ((parameter == null) || (!(parameter is Type)))
            {
                return null;
            }

            var enumType = parameter as Type;

            if (Enum.GetNames(enumType).Contains(text))
            {
                return Enum.Parse(enumType, text);
            }

            if (StringEnum.IsStringDefined(enumType, text))
            {
                return StringEnum.Parse(enumType, text);
            }

            var rsm = LocalizationResources.ResourceManager;
            // The resource set is fetched for the current UI culture, creating it if needed and
            // falling back to parent cultures. The loop then looks for an entry whose localized
            // value equals the text and parses that entry's key as a StringEnum string of the enum
            // type. The first entry that parses to a non-null result wins.
            var rs = rsm.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            var enumerator = rs.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if ((string)enumerator.Value == text)
                {
                    var r = StringEnum.Parse(enumType, enumerator.Key as string);
                    if (r != null)
                    {
                        return r;
                    }
                }
            }

            // Text matched by none of the three lookups gives null.
            return null;
        }
        #endregion
    }
}
