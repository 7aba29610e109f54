/*
 * Builds the localized label for a memory action and option pair supplied by a multi-binding.
 * values[0] must be a MemoryActionTypeEnum and values[1] a MemoryOptionTypeEnum. Any other number
 * of values yields an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using SM_Basic_Entity = JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class ActionToTextConverter : IMultiValueConverter
    {
        #region Methods
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;

            if (values.Length == 2)
            {
                // Direct casts throw InvalidCastException if a binding supplies another type for
                // either value.
                var action = (SM_Basic_Entity.MemoryActionTypeEnum)values[0];
                var option = (SM_Basic_Entity.MemoryOptionTypeEnum)values[1];

                // Specific behavior for conversion of UpdateExisting
                if (action == SM_Basic_Entity.MemoryActionTypeEnum.Convert && option == SM_Basic_Entity.MemoryOptionTypeEnum.Preserve)
                    action = SM_Basic_Entity.MemoryActionTypeEnum.Update;

                // Resource keys are "lblMemMgtUI" followed by the enum member's name. A missing
                // key gives null, which string.Format renders as empty text.
                var actionText = LocalizationResources.ResourceManager.GetString("lblMemMgtUI" + action);
                var optionText = LocalizationResources.ResourceManager.GetString("lblMemMgtUI" + option);
                // The action text and the option text fill the two arguments of the
                // lblMemMgtUIActionSelect format, using the current culture.
                result = string.Format(CultureInfo.CurrentCulture, LocalizationResources.lblMemMgtUIActionSelect, actionText, optionText);
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion Methods
    }
}
