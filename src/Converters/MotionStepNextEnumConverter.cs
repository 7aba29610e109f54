/*
 * Turns enum values into display text, where a second bound MotionStepTypeEnum value chooses an
 * alternative resource variant, and turns display text back into an enum value. Convert handles
 * either a whole collection of enum values, returning a string array, or a single enum value,
 * returning one string. Text comes from the enum's string value looked up in
 * LocalizationResources, with fallbacks at each step. ConvertBack takes the enum type as its
 * parameter and tries the member name first, then the string value, then a reverse search of the
 * localized resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class MotionStepNextEnumConverter : IMultiValueConverter
    {
        /// <summary>
        /// Lookup order: if there is no string value, the member name is returned. A nonzero
        /// alternative tries the key "&lt;stringValue&gt;_&lt;alternative&gt;" first, then the
        /// plain string-value key, and last the raw string value. E.g. with alternative 2 and
        /// string value "X", it tries "X_2", then "X", then returns "X".
        /// </summary>
        static string GetDisplayedEnumValue(Enum enumValue, int alternative = 0)
        {
            string enumValueString = enumValue.GetStringValue();

            if (string.IsNullOrEmpty(enumValueString))
            {
                return Enum.GetName(enumValue.GetType(), enumValue);
            }

            string ret = string.Empty;
            if (alternative != 0)
            {
                ret = LocalizationResources.ResourceManager.GetString(enumValueString + "_" + alternative.ToString(CultureInfo.InvariantCulture));
            }
            if (alternative == 0 || string.IsNullOrEmpty(ret))
            {
                ret = LocalizationResources.ResourceManager.GetString(enumValueString);
            }
            if (string.IsNullOrEmpty(ret))
            {
                return enumValueString;
            }
            return ret;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return string.Empty;
            }

            // The collection branch runs only when the target type is exactly IEnumerable, and
            // values[0] must then be enumerable.
            if (targetType == typeof(IEnumerable)) // convert to collection
            {
                var list = new List<string>();

                var internalEnumerator = ((IEnumerable)values[0]).GetEnumerator();
                while (internalEnumerator.MoveNext())
                {
                    var currentObj = internalEnumerator.Current;

                    // One non-enum element drops the whole list, and an empty string is returned
                    // instead.
                    if (!currentObj.GetType().IsEnum)
                    {
                        return string.Empty;
                    }

                    // MultipleAxes steps use alternative 2 and every other step type uses 0. The
                    // same rule is applied to each element.
                    list.Add(GetDisplayedEnumValue(currentObj as Enum, values[1].GetType() == typeof(MotionStepTypeEnum) && (MotionStepTypeEnum)values[1] == MotionStepTypeEnum.MultipleAxes ? 2 : 0));
                }

                return list.ToArray();
            }

            if (values[0].GetType().IsEnum)
            {
                return GetDisplayedEnumValue(values[0] as Enum, values[1] is MotionStepTypeEnum && ((MotionStepTypeEnum)values[1]) == MotionStepTypeEnum.MultipleAxes ? 2 : 0);
            }

            // A single value that is not an enum gives an empty string.
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var strValue = value as string;

            if (string.IsNullOrEmpty(strValue))
            {
                return null;
            }

            var stepEnumType = parameter as Type;
            if (parameter == null || stepEnumType == null)
            {
                return null;
            }

            // Exact, case-sensitive member names are matched first.
            if (Enum.GetNames(stepEnumType).Contains(strValue))
            {
                return new[] { Enum.Parse(stepEnumType, strValue) };
            }

            //Try to convert value using localized value
            if (StringEnum.IsStringDefined(stepEnumType, strValue))
            {
                return new[] { StringEnum.Parse(stepEnumType, strValue) };
            }

            // Last resort: scans every resource for the current UI culture, with parent-culture
            // fallback allowed, for an entry whose text equals the input, then maps that entry's
            // key to the enum.
            var resourceManager = LocalizationResources.ResourceManager;
            var resourceSet = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            var enumerator = resourceSet.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if ((string)enumerator.Value == strValue)
                {
                    var convertedValue = StringEnum.Parse(stepEnumType, enumerator.Key as string);
                    if (convertedValue == null)
                    {
                        var key = enumerator.Key as string;
                        // Keys such as "X_2" are the alternative variants built by
                        // GetDisplayedEnumValue. The text after the last underscore is cut off so
                        // that "X" can be parsed instead.
                        if (!string.IsNullOrEmpty(key) && key.Contains("_"))
                        {
                            key = key.Substring(0, key.LastIndexOf('_'));
                            convertedValue = StringEnum.Parse(stepEnumType, key);
                        }
                    }
                    if (convertedValue != null)
                    {
                        return new[] { convertedValue };
                    }
                }
            }
            // No match by name, string value or resource text gives null.
            return null;
        }
    }
}
