using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
    public class SerialLineReferenceConverter : IValueConverter
    {
        /// <summary>
        /// Converts a describe type into displayed string
        /// </summary>
        /// <param name="value">The serial line item displayed</param>
        /// <param name="targetType">convert type</param>
        /// <param name="parameter">optional parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>the displayed serial line name</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var displayedSerialLine = value as string;

            if (displayedSerialLine != null)
            {
                if (displayedSerialLine.Equals("No Modem", StringComparison.InvariantCulture))
                {
                    return LocalizationResources.SerialLineConfigurationNoDevice;
                }

                return displayedSerialLine;
            }

            var serialLines = value as ObservableCollection<string>;
            if (serialLines == null)
            {
                return serialLines;
            }

            // We use "No Modem" when there is no serial line in the list (no device to attach)
            // (see ShellToolkit.Gateways.LoadElementsGateway.LoadInBoxCommunicationComponentsAsync())
            // We don't want to see this string
            if (!serialLines.Any(serialLineRef => serialLineRef.Equals("No Modem", StringComparison.InvariantCulture)))
            {
                return serialLines;
            }

            // We replace "No Modem" with "No device connected"
            var ndx = serialLines.IndexOf("No Modem");
            serialLines.RemoveAt(ndx);
            serialLines.Insert(ndx, LocalizationResources.SerialLineConfigurationNoDevice);

            return serialLines;
        }

        /// <summary>
        /// Convert back.
        /// </summary>
        /// <param name="value">The displayed serial line name</param>
        /// <param name="targetType">Type of the desctination</param>
        /// <param name="parameter">optional parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>The serial line reference to store</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var displayedSerialLine = value as string;

            // If we have a "No Device connected" text, we need to convert it as "No Modem"
            // This is due to the fact we use "No Modem" when there is no serial line in the list in ShellToolkit.Gateways.LoadElementsGateway
            if ((displayedSerialLine != null) && displayedSerialLine.Equals(LocalizationResources.SerialLineConfigurationNoDevice, StringComparison.InvariantCulture))
            {
                return "No Modem";
            }

            return value;
        }
    }
}
