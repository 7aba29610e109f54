/*
 * Decides whether a function block panel is shown. The converter parameter names a block kind, and
 * the bound value is Visible only when the block matches that kind. Names are compared in lower
 * case, so "Timer" and "timer" behave alike. A null value or null parameter always gives
 * Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class FunctionBlockToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                // Lower-casing the parameter makes the name match case-insensitive. For example,
                // the parameter "Timer" becomes "timer", so a TimerTM value gives Visible.
                var parameterValue = parameter.ToString().ToLowerInvariant();
                switch (parameterValue)
                {
                    case "fastcounter":
                        if (value is FastCounter)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "stepcounter":
                        if (value is StepCounter)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "counter":
                        // A FastCounter is excluded, so a fast counter shows only its own
                        // "fastcounter" panel and not the plain counter panel as well.
                        if (value is Counter && !(value is FastCounter))
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "highspeedcounter":
                        if (value is HighSpeedCounter)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "register":
                        if (value is Register)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "shiftbitregister":
                        if (value is ShiftBitRegister)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "pls":
                        // PLS and PWM blocks share the PulseTrainOutput type and differ only by
                        // its Type value.
                        if (value is PulseTrainOutput && ((PulseTrainOutput)value).Type == PtoTypeEnum.Pls)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "pwm":
                        if (value is PulseTrainOutput && ((PulseTrainOutput)value).Type == PtoTypeEnum.Pwm)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "timer":
                        if (value is TimerTM)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "drum":
                        if (value is Drum)
                        {
                            return Visibility.Visible;
                        }
                        break;
                    case "message":
                        if (value is MessageBlock)
                        {
                            return Visibility.Visible;
                        }
                        break;

                }
                //HMITE-4537: If it's a FunctionBlock, we test the FBTypeId
                if (value is FunctionBlockBase)
                {
                    var fbValue = value as FunctionBlockBase;
                    if (fbValue.FbTypeId.ToLowerInvariant() == parameterValue)
                        return Visibility.Visible;
                }
            }
            // Collapsed, unlike Hidden, also frees the panel's layout space.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
