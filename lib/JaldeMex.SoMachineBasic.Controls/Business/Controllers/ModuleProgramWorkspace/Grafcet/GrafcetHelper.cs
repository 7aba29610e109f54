using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet
{
    /// <summary>
    /// The Grafcet editor's grid (cells of 220 points, the first one at 260, 260) and the controller's
    /// step bits.
    /// </summary>
    public static class GrafcetHelper
    {
        private const double CellSize = 220;
        private const double GridOrigin = 260;
        private static readonly Dictionary<int, GrafcetStep> Steps = new Dictionary<int, GrafcetStep>();

        /// <summary>
        /// Gets the column of the grid under a point of the diagram.
        /// </summary>
        public static int GetGrafcetColumn(System.Windows.Point point)
        {
            return (int)Math.Floor((point.X - GridOrigin) / CellSize);
        }

        /// <summary>
        /// Gets the row of the grid under a point of the diagram.
        /// </summary>
        public static int GetGrafcetRow(System.Windows.Point point)
        {
            return (int)Math.Floor((point.Y - GridOrigin) / CellSize);
        }

        /// <summary>
        /// Gets the step bit of a number, defined when a step of the project's Grafcets has the number.
        /// </summary>
        public static BasePlcObject GetStep(int stepNumber)
        {
            GrafcetStep step;
            if (!Steps.TryGetValue(stepNumber, out step))
            {
                step = new GrafcetStep { Index = stepNumber };
                Steps.Add(stepNumber, step);
            }

            var project = SoMachineBasicContext.Instance.CurrentProject;
            step.Defined = project != null && project.SoftwareConfiguration.MastPous.OfType<GrafcetPou>()
                .SelectMany(g => g.Elements.OfType<GrafcetNodeStep>()).Any(s => s.StepIlLadderPou.StepNumber == stepNumber);
            return step;
        }

        /// <summary>
        /// Moves steps to cells given as points (X the row, Y the column).
        /// </summary>
        public static bool MoveSteps(this GrafcetController controller, List<GrafcetNodeStep> steps, List<System.Drawing.Point> destinations)
        {
            return controller.MoveSteps(steps, destinations.Select(d => Tuple.Create(d.X, d.Y)).ToList());
        }

        /// <summary>
        /// Moves transitions to cells given as points (X the row, Y the column).
        /// </summary>
        public static bool MoveTransitions(this GrafcetController controller, List<GrafcetTransition> transitions, List<System.Drawing.Point> destinations)
        {
            return controller.MoveTransitions(transitions, destinations.Select(d => Tuple.Create(d.X, d.Y)).ToList());
        }
    }
}
