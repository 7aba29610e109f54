using System;
using System.Linq;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Reads the <see cref="StringValueAttribute"/> of enum members, and finds a member from its string.
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Gets the string of an enum member, or null when the member has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            if (value == null)
            {
                return null;
            }

            var name = Enum.GetName(value.GetType(), value);
            if (name == null)
            {
                return null;
            }

            var attribute = value.GetType().GetField(name).GetCustomAttribute<StringValueAttribute>();
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Tells whether a member of the enum type has the given string.
        /// </summary>
        public static bool IsStringDefined(Type enumType, string stringValue)
        {
            return Parse(enumType, stringValue) != null;
        }

        /// <summary>
        /// Gets the member of the enum type that has the given string (case sensitive), or null.
        /// </summary>
        public static object Parse(Type enumType, string stringValue)
        {
            if (enumType == null || !enumType.IsEnum || stringValue == null)
            {
                return null;
            }

            var field = enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.GetCustomAttributes<StringValueAttribute>().Any(a => a.Value == stringValue));
            return field == null ? null : field.GetValue(null);
        }
    }
}
