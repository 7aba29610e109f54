/*
 * Turns a boxed ApplicationOwnerType into the caption prefix of a button for WPF bindings. Each of
 * the three button owner types maps to its localized label followed by a dash separator, and any
 * other owner type gets no prefix.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Converts the owner type of a display tree item into the caption prefix of its button.
    /// </summary>
    internal class DisplayTreeItemViewModelTypeToTextConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed ApplicationOwnerType, since this direct unboxing cast has
            // no fallback for other types.
            var ownerType = (ApplicationOwnerType) value;
            switch (ownerType)
            {
                case ApplicationOwnerType.R2Button:
                    return string.Format("{0} - ", LocalizationResources.Display_R2_Button);
                case ApplicationOwnerType.R3Button:
                    return string.Format("{0} - ", LocalizationResources.Display_R3_Button);
                case ApplicationOwnerType.R4Button:
                    return string.Format("{0} - ", LocalizationResources.Display_R4_Button);
                // Owners that are not one of the three buttons get an empty prefix, so the caption
                // shows no label in front of the item text.
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
