using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Value converter to convert a <see cref="ConfigurationViewType"/> in its configuration view.
    /// </summary>
    public class ConfigurationTypeToViewConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Converts the input <paramref name="value"/> according to the <paramref name="parameter"/>.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FrameworkElement element = null;

            if (value is ConfigurationViewType)
            {
                element = ConfigurationViewSelector.Instance.GetView((ConfigurationViewType)value);
            }

            return element;
        }

        /// <summary>
        /// Converts the <paramref name="value"/> back.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
