/*
 * Turns a MessagePortEnum value into the localized port name shown for a message function block.
 * It returns an empty string for None, for other input and for any value without a case.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    /// <summary>
    /// MessageTypeEnumConverter
    /// </summary>
    public class MessageTypeEnumConverter : IValueConverter
    {
        /// <summary>
        /// Convert()
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-enum input go straight to the empty-string fallback below.
            if (value != null && value is MessagePortEnum )
            {
                switch ((MessagePortEnum)value)
                {
                    // None shows as blank rather than as a word, the same as a missing value.
                    case MessagePortEnum.None:
                        return string.Empty;
                    case MessagePortEnum.Serial1:
                        return LocalizationResources.functionBlockPropertyMessagePortSerial1;
                    case MessagePortEnum.Serial2:
                       return LocalizationResources.functionBlockPropertyMessagePortSerial2;
                    case MessagePortEnum.Ethernet:
                        return LocalizationResources.functionBlockPropertyMessagePortEthernet;
                }
            }
            // Also reached by any MessagePortEnum value the switch does not list, so such a value
            // shows blank.
            return string.Empty;

        }

        /// <summary>
        /// ConvertBack()
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; ConvertBack always throws.
            throw new NotSupportedException();
        }
    }
}
