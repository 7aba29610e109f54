namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    #region "Using directive"

    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    #endregion "Using directive"

    #region "WarningErrorPluralConverter"

    /// <summary>
    /// This class determines the right verbiage to associate to the number of warnings/errors
    /// </summary>
    public class WarningErrorPluralConverter : IValueConverter
    {
        #region "Constants"

        /// <summary>
        /// WARNING value
        /// </summary>
        private const string Warning = "WARNING";

        #endregion "Constants"

        #region "Converters"

        /// <summary>
        /// Method to convert the number of warnings/errors to the plural/singular form of Warning/Error if there are more warnings/errors
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>The correct verbiage</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int warningOrErrorCount = (int)value;
            string isWarning = (string)parameter;

            if (warningOrErrorCount > 1)
            {
                if (isWarning == Warning)
                {
                    return LocalizationResources.DebugViewWarnings;
                }
                else
                {
                    return LocalizationResources.DebugViewErrors;
                }
            }
            else
            {
                if (isWarning == Warning)
                {
                    return LocalizationResources.DebugViewWarning;
                }
                else
                {
                    return LocalizationResources.DebugViewError;
                }
            }
        }

        /// <summary>
        /// The convert back command that is not implemented by this converter
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>Nothing is returned because this method si not implemented</returns>
        /// <exception cref="T:System.NotImplementedException">Convert back is not implemented</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
           
        #endregion "Converters"
    }

    #endregion "WarningErrorPluralConverter"
}
