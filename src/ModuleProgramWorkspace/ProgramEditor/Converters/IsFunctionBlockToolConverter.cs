/*
 * Converts a ProgramElementTypes value to a boolean for a WPF binding, yielding true when the
 * element type counts as a function block. It first asks FunctionBlockFactoryManager.Instance and
 * then falls back to a fixed list of element types. Any other input gives false, and the
 * conversion works in one direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsFunctionBlockToolConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ProgramElementTypes)
            {
                ProgramElementTypes elementType = (ProgramElementTypes)value;
                // The factory manager is consulted first, so a type it recognises returns true
                // here even if it is missing from the switch below.
                if (FunctionBlockFactoryManager.Instance.IsFunctionBlock(elementType))
                {
                    return true;
                }

                // Types in this list return true even when the manager does not report them as
                // function blocks.
                switch (elementType)
                {
                    case ProgramElementTypes.Timer:
                    case ProgramElementTypes.Counter:
                    case ProgramElementTypes.FastCounter:
                    case ProgramElementTypes.Register:
                    case ProgramElementTypes.Drum:
                    case ProgramElementTypes.ShiftBitRegister:
                    case ProgramElementTypes.StepCounter:
                    case ProgramElementTypes.Schedule:
                    case ProgramElementTypes.Pid:
                    case ProgramElementTypes.Message:
                    case ProgramElementTypes.Lfb:
                    case ProgramElementTypes.UserDefinedFunctionBlock:
                        return true;
                }
            }
            // Reached for null, for any value that is not a ProgramElementTypes, and for enum
            // values outside both checks.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter; a binding that writes back would throw
            // here.
            throw new NotSupportedException();
        }
        #endregion

    }
}
