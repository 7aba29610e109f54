namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;

    /// <summary>
    /// Converter to bind a ReplaceOption to a value (so that only one ReplaceOption can be selected at a time in a group of RadioButtons)
    /// </summary>
    public class ReplaceOptionsToBoolean:IValueConverter
    {
        /// <summary>
        /// The current replacement options
        /// </summary>
        private ReplaceOptions _options;

        /// <summary>
        /// Binding from the ReplaceOptions value to the RadioButtons
        /// </summary>
        /// <param name="value">The current replacement option</param>
        /// <param name="targetType">The type of the radioButtons</param>
        /// <param name="parameter">The parameter to set to Radiobuttons</param>
        /// <param name="culture">The current culture</param>
        /// <returns>True if the current replaceOption is included in the radioButtons</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ReplaceOptions && parameter is ReplaceOptions)
            {
                _options = (ReplaceOptions)value;
                ReplaceOptions replaceOption = (ReplaceOptions)parameter;
                return _options == replaceOption;
            }
            return false;
        }

        /// <summary>
        /// Binding from the RadioButtons to the options
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The type of the radio Button</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The current culture</param>
        /// <returns>The replace option when the radio button is checked, otherwise Binding.DoNothing</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && parameter != null)
            {
                bool checkedFromUI = (bool)value;
                ReplaceOptions replaceOption = (ReplaceOptions)parameter;
                if (checkedFromUI)
                {
                    return replaceOption;
                }
            }
            return Binding.DoNothing;
        }
    }
}
