/*
 * Shows an element only when its two bound values, its own item type and its parent's item type,
 * equal the pair passed as a ProgramTreeItemType[] parameter. Anything else collapses it,
 * including a null values array, wrong counts or wrong types. ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class ProgramTreeItemTypeAndParentTypeToVisibilityMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Count() == 2 && parameter is ProgramTreeItemType[])
            {
                var parameters = (ProgramTreeItemType[])parameter;
                // parameters[0] is matched against values[0], the element, and parameters[1]
                // against values[1], the parent. E.g. parameter {A, B} shows the element only when
                // it is A and its parent is B.
                if (parameters.Count() == 2 && values[0] is ProgramTreeItemType && values[1] is ProgramTreeItemType)
                {
                    var elementTypeFromValues = (ProgramTreeItemType)values[0];
                    var elementTypeFromParameter = parameters[0];
                    var parentTypeFromValues = (ProgramTreeItemType)values[1];
                    var parentTypeFromParameter = parameters[1];
                    if (elementTypeFromValues == elementTypeFromParameter &&
                        parentTypeFromValues == parentTypeFromParameter)
                    {
                        return Visibility.Visible;
                    }
                }
            }

            // Collapsed rather than Hidden, so a non-matching element takes no layout space.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
