using System;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Reads enumeration values by the string values of their <see cref="StringValueAttribute"/>.
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Gets the string value of an enumeration value, null when it has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : field.GetCustomAttribute<StringValueAttribute>();
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Tells whether a value of an enumeration has a string value.
        /// </summary>
        public static bool IsStringDefined(Type enumType, string stringValue)
        {
            return Parse(enumType, stringValue) != null;
        }

        /// <summary>
        /// Gets the value of an enumeration that has a string value, null when none has it.
        /// </summary>
        public static object Parse(Type enumType, string stringValue)
        {
            return Enum.GetValues(enumType).Cast<Enum>().FirstOrDefault(v => GetStringValue(v) == stringValue);
        }
    }
}
