using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{
    /// <summary>
    /// Finds enumeration values by the localized text shown for them, and gives that text. The
    /// converters also create it to call its methods by reflection.
    /// </summary>
    public class EnumLocalizationHelper
    {
        /// <summary>
        /// Gets the localized text of an enumeration value: the common string named as the value, or
        /// else the value's name.
        /// </summary>
        public static string GetEnumMemberLocalization<T>(T value) where T : struct
        {
            return LocalizationResources.ResourceManager.GetString(value.ToString(), CultureInfo.CurrentUICulture) ?? value.ToString();
        }

        /// <summary>
        /// Gets the localized texts of enumeration values, by value.
        /// </summary>
        public static Dictionary<T, string> GetEnumValuesLocalization<T>(Array values) where T : struct
        {
            var texts = new Dictionary<T, string>();
            foreach (T value in values)
            {
                texts[value] = GetEnumMemberLocalization(value);
            }

            return texts;
        }

        /// <summary>
        /// Gets the value of an enumeration whose localized text (the common string named as the value, or
        /// else the value's name) is a text.
        /// </summary>
        /// <exception cref="ArgumentException">No value has the text.</exception>
        public static T GetEnumValueFromLocalizationValue<T>(string text, CultureInfo culture) where T : struct
        {
            foreach (var value in Enum.GetValues(typeof(T)).Cast<T>())
            {
                var localized = LocalizationResources.ResourceManager.GetString(value.ToString(), culture) ?? value.ToString();
                if (localized == text)
                {
                    return value;
                }
            }

            throw new ArgumentException(text, "text");
        }
    }
}
