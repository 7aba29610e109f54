namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System;
    using Entities.PLCObjects.IOObjects.Enums;
    using System.Windows.Data;
    /// <summary>
    /// Enable column for pto type
    /// </summary>
    public class PtoTypeToColumnEnableConverter:IValueConverter
    {
        /// <summary>
        /// Converter
        /// </summary>
        /// <param name="value"> value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>convert value</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is PtoTypeEnum)
            {
                EnableColumnForTypeEnum enableCoulumnForType = EnableColumnForTypeEnum.PlsAndPwm;
                if (parameter != null && parameter is EnableColumnForTypeEnum)
                {
                    enableCoulumnForType = (EnableColumnForTypeEnum)parameter;
                }
                PtoTypeEnum ptoType = (PtoTypeEnum)value;
                if (ptoType == PtoTypeEnum.MasterPulseGenerator || (ptoType == PtoTypeEnum.Pwm && enableCoulumnForType == EnableColumnForTypeEnum.PlsAndPwm))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the value unchanged
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>convert back value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
