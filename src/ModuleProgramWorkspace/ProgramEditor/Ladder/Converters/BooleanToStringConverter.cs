using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class BooleanToStringConverter : IValueConverter
    {
        #region IValueConverter Members



        /// <summary>
        /// Convert de boolean value to string
        /// </summary>
        /// <param name="value">the boolean value</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>string corresponding to boolean</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                bool btnValue = (bool)value;

                if (btnValue)
                {
                    return LocalizationResources.functionBlockPropertyTrueValue;
                }
                return LocalizationResources.functionBlockPropertyFalseValue;
            }
            return string.Empty;
        }



        /// <summary>
        /// not used
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>not used</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
