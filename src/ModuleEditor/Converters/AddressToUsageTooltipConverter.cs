namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using CommonLocalizationResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;

    /// <summary>
    /// Converts the address of an input or an output to a tooltip by using the usage information.
    /// </summary>
    public class AddressToUsageTooltipConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a address of an input or an output to a tooltip by using the usage information.
        /// </summary>
        /// <param name="value">The address as string.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The usage tooltip for the given address or null if the address is not used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is string)
            {
                string address = value as string;

                BasePlcObject plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, false);

                if (plcObject != null && plcObject.Usages.Count > 0)
                {
                    string usages = string.Empty;
                    foreach (string s in plcObject.Usages)
                    {
                        if (!s.Contains("%PLS/%PWM") && !s.Contains(CommonLocalizationResources.FilteringUsage) && !s.Contains("%FC"))
                        {
                            usages = usages + s + " ";
                        }
                    }

                    if (usages.Equals(string.Empty))
                    {
                        return null;
                    }

                    if (address.Contains("%I"))
                    {
                        return String.Format(LocalizationResources.InputAlreadyUsed, usages);
                    }

                    if (address.Contains("%Q"))
                    {
                        return String.Format(LocalizationResources.OutputAlreadyUsed, usages);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Convert back is not implemented. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.NotImplementedException">Convert back is not implemented. </exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
