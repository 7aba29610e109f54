/*
 * Chooses an opaque brush for a device tree item from three bound values: the device view model in
 * values[0], whether it sits at the top of the tree in values[1], and whether it is selected in
 * values[2]. Brushes are created fresh on every call.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class ErrorsToColorDefaultConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The colors are opaque: dark grey as the default, white, red for errors, and amber
            // for errors on optional devices.
            var defaultBrush = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            var unevaluatedModuleBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            var errorColorBrush = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
            var errorColorBrushOptionnal = new SolidColorBrush(Color.FromArgb(255, 255, 208, 0));

            // The same object is cast twice, so device is non-null only when values[0] is also a
            // ModuleDeviceViewModel.
            var deviceObject = values[0] as HardwareDeviceViewModel<DeviceObject>;
            var device = values[0] as ModuleDeviceViewModel;

            // These are unboxing casts, so values[1] and values[2] must be bools or the conversion
            // throws.
            bool isTopOfTree = (bool)values[1];
            bool isSelected = (bool)values[2];

            if (deviceObject != null)
            {
                // At the top of the tree the checks run in order. An expandable, non-expander
                // device with errors gives amber if optional, else red. An inference-type device
                // with errors gives red. A selected item gives white, and anything else gives the
                // default. Below the top, only selection matters.
                if (isTopOfTree)
                {
                    if (device != null && device.DeviceType == DeviceType.Expandable && !device.IsExpander && device.Errors.Any())
                    {
                        return device.IsOptionnal ? errorColorBrushOptionnal : errorColorBrush;
                    }

                    if (deviceObject.DeviceType == DeviceType.InferenceRequired || deviceObject.DeviceType == DeviceType.Inference)
                    {
                        if (deviceObject.Errors.Any())
                        {
                            return errorColorBrush;
                        }
                    }

                    if (isSelected)
                    {
                        return unevaluatedModuleBrush;
                    }
                }
                else if (isSelected)
                {
                    return unevaluatedModuleBrush;
                }
            }

            return defaultBrush;
        }

        /// <summary>
        /// Only one-way binding is supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
