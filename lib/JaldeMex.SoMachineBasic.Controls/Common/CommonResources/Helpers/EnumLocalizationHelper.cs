using System;
using System.Globalization;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{
    /// <summary>
    /// Finds enumeration values by the localized text shown for them.
    /// </summary>
    public static class EnumLocalizationHelper
    {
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
