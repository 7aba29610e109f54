using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
    /// <summary>
    /// Gives the values of a multi binding as one array: the parameter of the presenter's item commands. A variable
    /// box's check (its tag) that is not a bool yet, or no longer (0 once an item is added), is given as not passed.
    /// </summary>
    public class ValuesToArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Select(v => v is string || v is bool ? v : false).ToArray();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
