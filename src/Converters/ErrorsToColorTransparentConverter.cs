/*
 * Picks a half-transparent overlay brush for a device from values[0] alone, or a fully transparent
 * brush when nothing applies. Errors take precedence over the not-evaluated state, which is
 * checked only when the device has no errors.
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
    public class ErrorsToColorTransparentConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Alpha 0 makes the default invisible, while the other brushes use alpha 125 so the
            // content beneath still shows.
            var defaultBrush = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
            var unevaluatedModuleBrush = new SolidColorBrush(Color.FromArgb(125, 255, 255, 255));
            var errorColorBrush = new SolidColorBrush(Color.FromArgb(125, 255, 0, 0));
            var errorColorBrushOptionnalDevice = new SolidColorBrush(Color.FromArgb(125, 255, 208, 0));

            var deviceObject = values[0] as HardwareDeviceViewModel<DeviceObject>;
            var device = values[0] as ModuleDeviceViewModel;

            if (deviceObject != null)
            {
                // When errors exist, an expandable non-expander device gets amber if optional or
                // red otherwise, and inference types get red. A device with errors of any other
                // type falls through to the transparent default.
                if (deviceObject.Errors.Any())
                {
                    if (device != null && !device.IsExpander && device.DeviceType == DeviceType.Expandable)
                    {
                        return device.IsOptionnal ? errorColorBrushOptionnalDevice : errorColorBrush;
                    }

                    if (
                        deviceObject.DeviceType == DeviceType.InferenceRequired
                        || deviceObject.DeviceType == DeviceType.Inference)
                    {
                        return errorColorBrush;
                    }
                }
                else if (device != null && device.ModuleNotEvaluated)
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
