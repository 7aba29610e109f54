/*
 * Turns TimerTimeBaseEnum values into localized display text for WPF bindings, and turns such text
 * back into an enum value. Convert accepts a single value, an array or an ObservableCollection. It
 * returns one string for a single value and a string array for either collection, in the same
 * order as the source. Each element goes through GetStringAccordingToValue, which wraps
 * EnumLocalizationHelper. ConvertBack passes the bound text and the binding culture to the
 * helper's reverse lookup.
 */
using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    /// <summary>
    /// TimerTimeBase enum value convert to string
    /// </summary>
    public class TimerTimeBaseEnumConverter : IValueConverter
    {
        /// <summary>
        /// Convert enum value to string
        /// </summary>
        /// <param name="value">value, enum single value or array</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">culture</param>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source shows as an empty string rather than null, so the bound text stays
            // blank.
            if (value == null)
                return string.Empty;

            // The single-value case is tested first. A boxed enum is never an array or a
            // collection, so the order of these checks only matters for readability.
            if (value is TimerTimeBaseEnum)
            {
                TimerTimeBaseEnum enumValue = (TimerTimeBaseEnum)value;
                return GetStringAccordingToValue(enumValue);
            }

            // The result is a string[] of the same length. For example, two enum values give two
            // localized strings, and an empty array gives an empty string[], not string.Empty.
            if (value is TimerTimeBaseEnum[])
            {
                TimerTimeBaseEnum[] enumValueArray = (TimerTimeBaseEnum[])value;
                string[] strEnumValueArray = new string[enumValueArray.Length];

                for (int i = 0; i < enumValueArray.Length; i++)
                {
                    strEnumValueArray[i] = GetStringAccordingToValue(enumValueArray[i]);
                }
                return strEnumValueArray;
            }

            // Same mapping as the array branch, but it uses Count and the indexer, so a bound
            // collection shows as a plain string array.
            if (value is ObservableCollection<TimerTimeBaseEnum>)
            {
                ObservableCollection<TimerTimeBaseEnum> enumValueArray = (ObservableCollection<TimerTimeBaseEnum>)value;
                string[] strEnumValueArray = new string[enumValueArray.Count];

                for (int i = 0; i < enumValueArray.Count; i++)
                {
                    strEnumValueArray[i] = GetStringAccordingToValue(enumValueArray[i]);
                }
                return strEnumValueArray;
            }

            // Any other type, such as a List of the enum or a boxed int, falls through to an empty
            // string without raising an error.
            return string.Empty;
        }

        /// <summary>
        /// Get string value according to timer time base value
        /// </summary>
        /// <param name="timerTimeBase"></param>
        /// <returns></returns>
        private static string GetStringAccordingToValue(TimerTimeBaseEnum timerTimeBase)
        {
            // Any exception from the localization lookup becomes an empty string for that element,
            // so one failing value never breaks the whole list.
            try
            {
                return EnumLocalizationHelper.GetEnumMemberLocalization<TimerTimeBaseEnum>(timerTimeBase);
            }
            catch (Exception)
            {
                //shouldn't be here.
                return string.Empty;
            }
        }

        /// <summary>
        /// Convert string value to enum value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">culture</param>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null input gives null, not a default enum value, so the binding receives no usable
            // value.
            if (value == null)
                return null;

            // ToString lets non-string inputs be tried as text. Any failed lookup, such as text
            // that matches no localized member, returns null instead of throwing into the binding
            // engine.
            try
            {
                string s = value.ToString();
                return EnumLocalizationHelper.GetEnumValueFromLocalizationValue<TimerTimeBaseEnum>(s, culture);
            }
            catch
            {
                return null;
            }
        }
    }

}
