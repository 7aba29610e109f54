namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Enums;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    using System.Windows.Data;

    /// <summary>
    /// Hsc View Model Type To Visibility Converter
    /// </summary>
    public class HscViewModelTypeToVisibilityConverter : IMultiValueConverter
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
            if (values.Length < 2 || values[0] == null || values[1] == null || (!(values[0] is string) && !(values[1] is int)))
            {
                return Visibility.Visible;
            }

            var hscViewModelType = HscViewModelTypeEnumConverter.GetHscViewModelTypeEnumFromString(values[0].ToString());
            int productCatalogId;
            var checkId = int.TryParse(values[1].ToString(), out productCatalogId);

            return checkId && (productCatalogId > (int)ProductCatalog.TM3 || (productCatalogId == (int)ProductCatalog.TM3 && ((DeviceObject)ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Cpu).Reference.EndsWith("RN"))) && (hscViewModelType != HscViewModelTypeEnum.ReadinessSettingsViewModel && hscViewModelType != HscViewModelTypeEnum.MonitoringViewModel) ? Visibility.Collapsed : Visibility.Visible;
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
