/*
 * Converts a PlcObjectType value into a Visibility, using a ValueRepresentationTypeEnum passed as
 * the converter parameter to decide which combinations are shown. Only a Variable shown as Boolean
 * or Time, or an Io shown as Byte, DInt, Real, LReal or SInt, yields Visible. Every other case
 * yields Collapsed. The conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    public class PlcObjectTypeToVisibilityConverter : IValueConverter 
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast gives null for a null value or any value that is not a boxed PlcObjectType,
            // which leads to Collapsed.
            var type = value as PlcObjectType?;

            // The parameter must be the enum value itself; a plain string parameter such as one
            // typed in XAML casts to null, so the result is Collapsed.
            var valueType = parameter as ValueRepresentationTypeEnum?;

            if(type != null && valueType != null)
            {
                switch (type)
                {
                    case PlcObjectType.Variable:

                        if (valueType == ValueRepresentationTypeEnum.Boolean || valueType == ValueRepresentationTypeEnum.Time)
                            return Visibility.Visible;
                        break;
                    case PlcObjectType.Io:
                        // An Io shown as Boolean fails this test and falls through to Collapsed.
                        if (
                            valueType == ValueRepresentationTypeEnum.Byte || valueType == ValueRepresentationTypeEnum.DInt || valueType == ValueRepresentationTypeEnum.Real
                            || valueType == ValueRepresentationTypeEnum.LReal || valueType == ValueRepresentationTypeEnum.SInt)
                            return Visibility.Visible;
                        break;
                    case PlcObjectType.BitAccess:
                        // Bit access is hidden whatever representation is passed.
                        return Visibility.Collapsed;
                }
            }
            return Visibility.Collapsed;
            
        }

        /// <summary>
        /// This method doesnt update the monitored value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that write back through this converter throw.
            throw new NotSupportedException();
        }
        #endregion
    }
}
