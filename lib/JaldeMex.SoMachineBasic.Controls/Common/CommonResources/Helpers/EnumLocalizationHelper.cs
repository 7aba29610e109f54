using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{
    /// <summary>
    /// Localizes enum members: the label of a member is the resource named by its string value (or,
    /// without one, by its name); a member without a resource shows that key itself.
    /// </summary>
    public class EnumLocalizationHelper
    {
        /// <summary>
        /// Gets the label of an enum member in the current UI culture.
        /// </summary>
        public static string GetEnumMemberLocalization<T>(T value)
        {
            return GetLabel(value, CultureInfo.CurrentUICulture);
        }

        /// <summary>
        /// Gets the labels of the given members, by member, in their order.
        /// </summary>
        public static Dictionary<T, string> GetEnumValuesLocalization<T>(Array values)
        {
            var labels = new Dictionary<T, string>();
            foreach (T value in values)
            {
                if (!labels.ContainsKey(value))
                {
                    labels.Add(value, GetLabel(value, CultureInfo.CurrentUICulture));
                }
            }

            return labels;
        }

        /// <summary>
        /// Gets the member of <typeparamref name="T"/> whose label in the culture is the given text.
        /// </summary>
        /// <exception cref="ArgumentException">no member has that label</exception>
        public static T GetEnumValueFromLocalizationValue<T>(string localizedValue, CultureInfo culture)
        {
            foreach (T value in Enum.GetValues(typeof(T)).Cast<T>())
            {
                if (GetLabel(value, culture) == localizedValue)
                {
                    return value;
                }
            }

            throw new ArgumentException(localizedValue, "localizedValue");
        }

        private static string GetLabel<T>(T value, CultureInfo culture)
        {
            var member = value as Enum;
            var key = member.GetStringValue() ?? member.ToString();
            return LocalizationResources.ResourceManager.GetString(key, culture) ?? key;
        }
    }
}
