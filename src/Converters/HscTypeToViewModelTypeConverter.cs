using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Gives the kind of view of a high speed counter's function, which HscTypeTemplateSelector takes: the
    /// same name (not configured, frequency meter), else a counting function, which the selector's default
    /// template shows.
    /// </summary>
    public class HscTypeToViewModelTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            HscViewModelTypeEnum type;
            return value is HscType && Enum.TryParse(value.ToString(), out type) ? type : HscViewModelTypeEnum.MonitoringViewModel;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
