/*
 * Returns false when the bound value is the controller type that matches the PouType passed as the
 * converter parameter, and true otherwise, so a binding gets an inverted type test. Transition,
 * Step and Grafcet are checked against their own controller classes, and ILVariableString against
 * IlLadderController. Any other parameter, or a value of a different type, yields true.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class IsNotPouTypeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is unboxed straight to PouType, so a null parameter or one of another
            // type throws here instead of falling through to true.
            if ((PouType)parameter == PouType.Transition)
            {
                if (value is TransitionPouController)
                {
                    return false;
                }
            }
            else if ((PouType)parameter == PouType.Step)
            {
                if (value is StepPouController)
                {
                    return false;
                }
            }
            else if ((PouType)parameter == PouType.Grafcet)
            {
                if (value is GrafcetController)
                {
                    return false;
                }
            }
            else if ((PouType)parameter == PouType.ILVariableString && value is IlLadderController)
            {
                return false;
            }
            // Reached for unmatched parameters as well as mismatched values, e.g. parameter Step
            // with a GrafcetController value.
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
