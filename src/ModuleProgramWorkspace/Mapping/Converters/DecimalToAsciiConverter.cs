using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    /// <summary>
    /// Convert ascii word to number. 
    /// </summary>
    public class DecimalToAsciiConverter : IValueConverter
    {
        /// <summary>
        /// Convert number value to ascii value
        /// </summary>
        /// <param name="value">value can be: short, int, uint</param>
        /// <param name="targetType">target type(not used)</param>
        /// <param name="parameter">parameter (not used)</param>
        /// <param name="culture">culture (not used)</param>
        /// <returns></returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string resultString = string.Empty;
            if (value == null)
                return resultString;

            if (!(value is short || value is int || value is uint))
                return LocalizationResources.AsciiNoMeaningString;

            //Get bytes array from value
            short sValue;
            int iValue;
            uint uiValue;
            List<byte> listValue;

            if (short.TryParse(value.ToString(), out sValue))
            {
                listValue = BitConverter.GetBytes(sValue).ToList();
            }
            else if (int.TryParse(value.ToString(), out iValue))
            {
                listValue = BitConverter.GetBytes(iValue).ToList();
            }
            else if (uint.TryParse(value.ToString(), out uiValue))
            {
                listValue = BitConverter.GetBytes(uiValue).ToList();
            }
            else
            {
                //Impossible
                return LocalizationResources.AsciiNoMeaningString;
            }

            //If there is one character valid at least,
            // return converted value, otherwise return empty.
            bool hasCharValid = false;

            listValue.Reverse();
            foreach (byte item in listValue)
            {
                //Only 32-126 are valid character
                if (item > 31 && item < 127)
                {
                    hasCharValid = true;
                    resultString = resultString + (char)item;
                }
            }

            if (!hasCharValid)
                return LocalizationResources.AsciiNoMeaningString;

            return resultString;
        }

        /// <summary>
        /// Convert ascii to number value
        /// </summary>
        /// <param name="value">accepted value are of string type</param>
        /// <param name="targetType">target type (short or int) </param>
        /// <param name="parameter">parameter (7 for 7bits, 8 for 8 or 16 bits)</param>
        /// <param name="culture">culture (not used)</param>
        /// <returns></returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || !(value is string))
                return 0;
            string asciiString = (string)value;
            if (string.IsNullOrEmpty(asciiString))
                return 0;

            //Parameter of convertback can be 7 (for 7 bits) or 8(for 8 bits)
            int charBits = 8;
            if (parameter != null && parameter is int)
                charBits = (int)parameter;

            //Get bytes array according to ansi page
            byte[] valueToBytes;
            if (charBits == 7)
                valueToBytes = System.Text.Encoding.ASCII.GetBytes(asciiString);
            else if (charBits == 8)
            {
                int ansiPage = CultureInfo.CurrentUICulture.TextInfo.ANSICodePage;
                valueToBytes = System.Text.Encoding.GetEncoding(ansiPage).GetBytes(asciiString);
            }
            else
                return 0;

            //Convert bytes array to int, only the first two bytes will be kept.
            int resultInt = 0;
            if (valueToBytes.Length == 1)
                resultInt += valueToBytes[0];
            else if (valueToBytes.Length > 1)
            {
                resultInt += (valueToBytes[0] << 8);
                resultInt += (valueToBytes[1]);
            }

            //Get binary value according to int
            string asBinaryNotation = System.Convert.ToString(resultInt, 2);

            //Convert binary value to short or int (according to target type)
            if (targetType == typeof(short) || targetType == typeof(Nullable<short>))
                return System.Convert.ToInt16(asBinaryNotation, 2);
            else
                return System.Convert.ToInt32(asBinaryNotation, 2);
        }
    }
}
