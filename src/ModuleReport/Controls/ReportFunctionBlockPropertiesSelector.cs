/*
 * Picks the report data template for a function block or pulse train output by its runtime type,
 * looking each template up on the container by resource key. The checks run from top to bottom and
 * the first match returns, so an item that fits several tests gets the earliest template. Anything
 * unmatched gets "noTemplate", and a container that is not a FrameworkElement gets null.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    public class ReportFunctionBlockPropertiesSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item,
                                                  DependencyObject container)
        {
            // FindResource searches the container and its ancestors, then the application
            // resources, and throws when a key is found nowhere, so every key named below must be
            // defined.
            if (container is FrameworkElement)
            {
                //Fast counter data template
                if (item is FastCounter)
                {
                    // FastCounter is tested before the Counter branch so that it gets its own
                    // template.
                    return
                        (container as FrameworkElement).FindResource("FastCounterDataTemplate") as
                        DataTemplate;
                }
                //Step counter data template
                else if (item is StepCounter)
                {
                    return
                        (container as FrameworkElement).FindResource("StepCounterDataTemplate") as
                        DataTemplate;
                }
                //Counter data template
                else if (item is Counter && !(item is FastCounter))
                {
                    // The FastCounter exclusion repeats the earlier test and keeps this branch for
                    // the other Counter items.
                    return
                        (container as FrameworkElement).FindResource("CounterDataTemplate") as DataTemplate;
                }
                // High speed counter data template
                else if (item is HighSpeedCounter)
                {
                    return
                        (container as FrameworkElement).FindResource("HighSpeedCounterDataTemplate") as
                        DataTemplate;
                }
                // Register data template
                else if (item is Register)
                {
                    return
                        (container as FrameworkElement).FindResource("RegisterDataTemplate") as DataTemplate;
                }
                // Shift bit register data template
                else if (item is ShiftBitRegister)
                {
                    return
                        (container as FrameworkElement).FindResource("ShiftBitRegisterDataTemplate") as
                        DataTemplate;
                }
                    // PTO data template
                else if (item is JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput &&
                         ((JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput)item).Type == PtoTypeEnum.Plsgen_pwm)
                {
                    // Pulse train outputs are split by their Type: Plsgen_pwm, Pwm and Freqgen
                    // each have a template. A PulseTrainOutput with any other Type fails all three
                    // tests, falls through the remaining type checks and ends at "noTemplate".
                    return
                        (container as FrameworkElement).FindResource("PlsDataTemplate") as
                        DataTemplate;
                }
                else if (item is JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput &&
                         ((JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput)item).Type == PtoTypeEnum.Pwm)
                {
                    return
                        (container as FrameworkElement).FindResource("PwmDataTemplate") as
                        DataTemplate;
                }
                else if (item is JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput &&
                        ((JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.PulseTrainOutput)item).Type == PtoTypeEnum.Freqgen)
                {
                    return
                        (container as FrameworkElement).FindResource("FreqGenDataTemplate") as
                        DataTemplate;
                }
                // Timer data template
                else if (item is TimerTM)
                {
                    return
                        (container as FrameworkElement).FindResource("TimerDataTemplate") as DataTemplate;
                }
                // Drum data template
                else if (item is Drum)
                {
                    return
                        (container as FrameworkElement).FindResource("DrumDataTemplate") as DataTemplate;
                }
                else if (item is MessageBlock)
                {
                    // Timer, Drum and MessageBlock items reach these tests only after the counter,
                    // register and pulse train tests have failed.
                    return
                        (container as FrameworkElement).FindResource("MessageBlockDataTemplate") as DataTemplate;
                }
                // This fallback covers every other item with a FrameworkElement container,
                // including a null item.
                return (container as FrameworkElement).FindResource("noTemplate") as DataTemplate;
            }
            // Without a FrameworkElement there is nothing to search for resources.
            return null;
        }
    }
}
