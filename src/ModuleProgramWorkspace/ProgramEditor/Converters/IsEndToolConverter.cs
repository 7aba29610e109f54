/*
 * Returns true when a bound program element type is one of seven listed types (Else, EndIf,
 * EndWhile, Until, NextCase, EndCase or Jump) and false otherwise. It is meant for one-way
 * bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsEndToolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ProgramElementTypes)
            {
                ProgramElementTypes programElementType = (ProgramElementTypes)value;
                // Adding a type to this list makes it count as true everywhere this converter is
                // bound.
                bool returnValue = programElementType == ProgramElementTypes.Else ||
                                   programElementType == ProgramElementTypes.EndIf ||
                                   programElementType == ProgramElementTypes.EndWhile ||
                                   programElementType == ProgramElementTypes.Until ||
                                   programElementType == ProgramElementTypes.NextCase ||
                                   programElementType == ProgramElementTypes.EndCase ||
                                   programElementType == ProgramElementTypes.Jump;
                return returnValue;
            }
            // Null or a value of another type gives false rather than an error.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
