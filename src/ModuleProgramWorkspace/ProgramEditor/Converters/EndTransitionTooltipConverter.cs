/*
 * Builds the tooltip for a Grafcet end transition from its TransitionPouController. It finds the
 * transition in the parent Grafcet POU, collects the step nodes GrafcetHelper.FindElementsTo
 * returns for it, and formats their sorted step numbers into a localized one-step or multi-step
 * message. The conversion is one-way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class EndTransitionTooltipConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TransitionPouController transitionPouController = value as TransitionPouController;
            if (transitionPouController != null)
            {
                // The transition is matched by comparing its TransitionPou Id with the
                // controller's own POU Id; the first match is used.
                GrafcetTransition transition = transitionPouController.GrafcetController.Pou.Elements.OfType<GrafcetTransition>().FirstOrDefault(t => t.TransitionPou.Id == transitionPouController.Pou.Id);

                if (transition != null)
                {
                    // Find the steps
                    var steps = GrafcetHelper.FindElementsTo(transition, GrafcetElementType.Step, true).OfType<GrafcetNodeStep>().ToList();
                    if (steps.Any())
                    {
                        // Step numbers are sorted ascending, so the list reads in numeric order
                        // whatever order the graph yields them in.
                        List<int> stepNumbers = steps.Select(grafcetNodeStep => grafcetNodeStep.StepIlLadderPou.StepNumber).OrderBy(number => number).ToList();

                        // First step
                        string stepsString = stepNumbers.First().ToString(CultureInfo.InvariantCulture);

                        // Remaining steps, if any
                        if (stepNumbers.Count() > 1)
                        {
                            // Example: steps 7, 3 and 5 sort to 3, 5, 7. The first number gives 3,
                            // and the rest fold from an empty seed into ", 5, 7", so the
                            // multi-step format receives 3, 5, 7.
                            stepNumbers.RemoveAt(0);
                            stepsString += stepNumbers.Aggregate(string.Empty, (current, step) => current + ", " + step);

                            return string.Format(LocalizationResources.GrafcetEndTransitionMultTooltip, stepsString);
                        }

                        return string.Format(LocalizationResources.GrafcetEndTransitionOneTooltip, stepsString);
                    }
                }
            }

            // Null results when the value is not a TransitionPouController, no matching transition
            // exists, or no step is found.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
