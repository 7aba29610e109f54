namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System;
    using System.Windows;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    /// <summary>
    /// Hsc Mode To Visibility Converter
    /// </summary>
    public class HscModeToVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Should only be called from the UI
        /// </summary>
        /// <param name="values">Values inputed by the XAML;</param>
        /// <param name="targetType">Return data type</param>
        /// <param name="parameter">Unused</param>
        /// <param name="culture">can come from the XAML</param>
        /// <returns>Visibility of the element</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 2 || !(values[0] is string) || !(values[1] is HscViewModelTypeEnum))
            {
                return Visibility.Visible;
            }

            var mode = HscModeEnumConverter.GetHscModeEnumFromString(values[0].ToString());
            var viewModelType = (HscViewModelTypeEnum)values[1];
            switch (viewModelType)
            {
                case HscViewModelTypeEnum.MonitoringViewModel:
                    switch (mode)
                    {
                        case HscModeEnum.FrequencyFourCounter:
                        case HscModeEnum.RatioCounter:
                        case HscModeEnum.TwoPhaseCounter:
                            return Visibility.Visible;
                    }
                    break;
                case HscViewModelTypeEnum.DebugViewModel:
                    switch (mode)
                    {
                        case HscModeEnum.TwoPhaseCounter:
                        case HscModeEnum.RatioCounter:
                            return Visibility.Visible;
                    }
                    break;
                case HscViewModelTypeEnum.ReadinessSettingsViewModel:
                case HscViewModelTypeEnum.RealTimeDataViewModel:
                    if (mode == HscModeEnum.PlusMinusCounter)
                    {
                        return Visibility.Visible;
                    }
                    break;
            }

            return Visibility.Collapsed;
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
