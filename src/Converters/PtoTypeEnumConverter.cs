/*
 * Localizes PtoTypeEnum values for display through EnumLocalizationHelper, turning a single value
 * into one string or an array into a matching string array. It also parses a localized string back
 * into the enum using the binding's culture. Lookup failures are swallowed: Convert yields
 * string.Empty and ConvertBack yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class PtoTypeEnumConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is PtoTypeEnum)
            {
                PtoTypeEnum ptoType = (PtoTypeEnum)value;
                return GetStringAccordingToValue(ptoType);
            }

            if (value != null && value is PtoTypeEnum[])
            {
                PtoTypeEnum[] ptoTypeArray = (PtoTypeEnum[])value;

                // The output keeps the input's length and order, so string i matches enum i. An
                // empty array gives an empty string array.
                string[] convertedPtoArray = new string[ptoTypeArray.Length];
                for( int i = 0; i < ptoTypeArray.Length; i ++)
                {
                    convertedPtoArray[i] = GetStringAccordingToValue(ptoTypeArray[i]);
                }

                return convertedPtoArray;
            }

            // Reached for null and for any type other than PtoTypeEnum or PtoTypeEnum[].
            return string.Empty;
        }

        /// <summary>
        /// Shared by both Convert branches. Any exception from the helper becomes string.Empty, so
        /// a member the helper cannot localize shows as blank instead of failing the binding.
        /// </summary>
        private static string GetStringAccordingToValue(PtoTypeEnum ptoType)
        {
            try
            {
                return EnumLocalizationHelper.GetEnumMemberLocalization<PtoTypeEnum>(ptoType);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            try
            {
                // Any object is accepted through ToString, and the binding's culture is passed on
                // to the helper.
                string localizedFieldDevice = value.ToString();
                return EnumLocalizationHelper.GetEnumValueFromLocalizationValue<PtoTypeEnum>(localizedFieldDevice, culture);
            }
            catch
            {
                // Any exception during the lookup gives null instead of propagating to the
                // binding.
                return null;
            }
        }

        #endregion
    }
}
