using System;
using System.Globalization;
using System.Windows.Data;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    /// <summary>
    /// Value converter to convert a <see cref="ConfigurationViewType"/> in a string localized.
    /// </summary>
    public class ConfigurationTypeToHeaderLabelConverter : IValueConverter
    {
        private const string HeaderNameTemplate = "hardwareConfigurationHeader{0}";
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
            string resource = null;

            var configViewType = (ConfigurationViewType)value;
            switch (configViewType)
            {
                case ConfigurationViewType.Device:
                case ConfigurationViewType.ExpansionDevice:
                case ConfigurationViewType.ExpandDevice:
                case ConfigurationViewType.FullerDevice:
                case ConfigurationViewType.CartridgeDevice:
                    resource = LocalizationResources.ResourceManager.GetString(
                        string.Format(HeaderNameTemplate, "Device"));
                    break;
                case ConfigurationViewType.SerialSlaveIo:
                    // On ne veut pas le mÍme header pour les IOs des esclaves s√©ries que pour les autres esclaves 
                    resource = LocalizationResources.ResourceManager.GetString(
                        string.Format(HeaderNameTemplate, ConfigurationViewType.Io));
                    break;
                default:
                    resource = LocalizationResources.ResourceManager.GetString(
                        string.Format(HeaderNameTemplate, value));
                    break;
            }

            return resource;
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
