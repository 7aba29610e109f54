/*
 * Decides whether the highlight over a ladder-diagram element is shown, using three bound values:
 * the monitored value, the element's address text and the element type. The value is first reduced
 * to on, off or unknown, either from a bool or by taking one bit of a word when the address has a
 * bit suffix. The element type then picks which state shows the highlight.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;

    public class MonitoringValueToColorConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Implementation

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bindings must arrive in the order value, address, type; any other count, or a
            // third value that is not the enum, returns Collapsed.
            if (values != null && values.Length == 3 && values[2] is ProgramElementTypes)
            {
                ProgramElementTypes type = (ProgramElementTypes)values[2];
                string dataElementSr = values[1] as string;
                object value = values[0];
                Nullable<bool> isActive = null;
                if (value is bool)
                {
                    isActive = (bool)value;
                }
                // it is to compute the value of the bit:x for the bit format
                else if (!string.IsNullOrEmpty(dataElementSr) && dataElementSr.ToUpperInvariant().Contains(":X"))
                {
                    // For an address such as %MW10:X3 the split gives "%MW10" and "3", so index is
                    // 3; exactly two tokens are required, so an address holding the suffix twice
                    // gives no state.
                    var stringToken = dataElementSr.ToUpperInvariant().Split(new string[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                    int index;
                    if (stringToken.Length == 2 && int.TryParse(stringToken[1], out index) && value != null)
                    {
                        // The value's string form and the bit index go to ExtractBitFromInt32; a
                        // result of "1" means active, any other non-empty result means inactive,
                        // and an empty result leaves the state unknown.
                        var bitValue = ValueTobaseNumberHelper.ExtractBitFromInt32(value.ToString(), index);
                        if (!string.IsNullOrEmpty(bitValue))
                        {
                            isActive = bitValue.Equals("1");
                        }
                    }
                }

                switch (type)
                {
                    case ProgramElementTypes.Coil:
                    case ProgramElementTypes.NormalContact:
                    case ProgramElementTypes.RisingEdgeContact:
                    case ProgramElementTypes.FallingEdgeContact:
                    case ProgramElementTypes.BASIC_LD_BLOCK:
                    case ProgramElementTypes.BLOCK_LD_BLOCK:
                        return (isActive.HasValue && isActive.Value) ? Visibility.Visible : Visibility.Collapsed;

                    // These types highlight when the value is off, but a null state still hides
                    // them, so they stay collapsed until a value has been read.
                    case ProgramElementTypes.NormallyClosedContact:
                    case ProgramElementTypes.ENERGIZING_CELL:
                        return (isActive.HasValue && !isActive.Value) ? Visibility.Visible : Visibility.Collapsed;

                    default:
                        return Visibility.Collapsed;
                }
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
