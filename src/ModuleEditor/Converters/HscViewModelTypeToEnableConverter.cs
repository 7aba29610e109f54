namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    /// <summary>
    /// Hsc View Model Type To Enable Converter
    /// </summary>
    public class HscViewModelTypeToEnableConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Should only be called from the UI
        /// </summary>
        /// <param name="values">Values inputed by the XAML;</param>
        /// <param name="targetType">Return data type</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">can come from the XAML</param>
        /// <returns>Whether the element is enabled</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 4 || !(values[0] is string) || !(values[1] is int) || !(values[2] is bool) || !(values[3] is bool))
            {
                return true;
            }

            var hscViewModelType = HscViewModelTypeEnumConverter.GetHscViewModelTypeEnumFromString(values[0].ToString());
            var hscMode = (int)values[1];
            var readyInput = (bool)values[2];
            var runningInput = (bool)values[3];

            switch (hscMode)
            {
                case 0:
                    return readyInput || hscViewModelType == HscViewModelTypeEnum.MonitoringViewModel || hscViewModelType == HscViewModelTypeEnum.ReadinessSettingsViewModel;
                case 1:
                    if (hscViewModelType == HscViewModelTypeEnum.RealTimeDataViewModel)
                    {
                        return runningInput ? readyInput : false;
                    }

                    break;
            }

            return readyInput || hscViewModelType == HscViewModelTypeEnum.MonitoringViewModel || hscViewModelType == HscViewModelTypeEnum.ReadinessSettingsViewModel;
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="value">Not used</param>
        /// <param name="targetTypes">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>Not used</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[1];
        }

        #endregion
    }
}
