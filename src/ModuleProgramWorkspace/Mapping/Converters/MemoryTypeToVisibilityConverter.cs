/*
 * Decides whether a field is visible, based on the memory type given as the value and the value
 * representation given as the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    public class MemoryTypeToVisibilityConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a MemoryTypeEnum counts as Simple, and a missing or wrongly
            // typed parameter counts as Inputs, so both defaults give Visible.
            var memType = value is MemoryTypeEnum ? (MemoryTypeEnum)value : MemoryTypeEnum.Simple;
            var valueType = parameter is ValueRepresentationTypeEnum ? (ValueRepresentationTypeEnum)parameter : ValueRepresentationTypeEnum.Inputs;

            switch (memType)
            {
                case MemoryTypeEnum.Bitmap:
                case MemoryTypeEnum.Simple:
                    return Visibility.Visible;
                case MemoryTypeEnum.Struct:
                case MemoryTypeEnum.Array:
                    // Struct and Array entries show only for the Inputs or Outputs
                    // representations. Other representations fall through to Collapsed, as do
                    // memory types not listed here.
                    if (valueType == ValueRepresentationTypeEnum.Inputs || valueType == ValueRepresentationTypeEnum.Outputs)
                    {
                        return Visibility.Visible;
                    }
                    break;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back yields null instead of throwing.
            return null;
        }

        #endregion
    }
}
