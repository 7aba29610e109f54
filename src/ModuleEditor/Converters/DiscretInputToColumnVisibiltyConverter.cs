using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    /// <summary>
    /// DiscretInputToColumnVisibiltyConverter class to show RunStop column when discreate input index is from 2 to 5 of a cpu
    /// </summary>
    public class DiscretInputToColumnVisibiltyConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility returnVisibility = Visibility.Collapsed;

            if (value is DiscretInputViewModel)
            {
                DiscretInputViewModel discreteInput = value as DiscretInputViewModel;
                if (discreteInput.BaseObject.Index >= 2 && discreteInput.BaseObject.Index <= 5)
                {
                    returnVisibility = Visibility.Visible;
                }
            }

            return returnVisibility;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
