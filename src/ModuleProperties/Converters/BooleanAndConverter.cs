using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Converters
{
    /// <summary>
    /// This class is a boolean and convertor.
    /// </summary>
    public class BooleanAndConverter : IMultiValueConverter
    {
        /// <summary>
        /// The Convert.
        /// </summary>
        /// <param name="values">he values.</param>
        /// <param name="targetType">he type of the target var.</param>
        /// <param name="parameter">the parameter.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>true or false where both values</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.OfType<bool>().Aggregate(true, (current, value) => current && value);
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
