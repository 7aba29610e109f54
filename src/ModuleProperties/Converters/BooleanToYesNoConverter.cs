using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Converters
{
    /// <summary>
    /// This class is a boolean to Yes or No convertor. 
    /// </summary>
    public class BooleanToYesNoConverter : IValueConverter
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="value">he value.</param>
        /// <param name="targetType">he type of the target var.</param>
        /// <param name="parameter">the parameter.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>yes or no if value convertion is true or false</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((bool)value)
            {
                return LocalizationResources.lblYes;
            }

            return LocalizationResources.lblNo;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
