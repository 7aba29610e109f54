namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    using System;
    using System.Windows;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    /// <summary>
    /// Converter witch show / Hide some part of the UI in regard of the parameter value
    /// </summary>
    public class ValueRepresentationTypeToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Visibility of the element</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var valueVisibility = value is ValueRepresentationTypeEnum ? (ValueRepresentationTypeEnum)value : 0;
            var visibilityCompare = parameter is ValueRepresentationTypeEnum ? (ValueRepresentationTypeEnum)parameter : 0;
            return valueVisibility == visibilityCompare ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
