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
        /// Gets the elements of a type that an element leads to: the next ones, or with
        /// throughOtherElements the first ones of the type found through the elements of other types.
        /// </summary>
        public static IList<IGrafcetElement> FindElementsTo(IGrafcetElement element, GrafcetElementType typeToFind, bool throughOtherElements)
        {
            var found = new List<IGrafcetElement>();
            var seen = new HashSet<IGrafcetElement> { element };
            var pending = new Queue<IGrafcetElement>(((GrafcetElement)element).Next);
            while (pending.Count > 0)
            {
                var next = pending.Dequeue();
                if (next == null || !seen.Add(next))
                {
                    continue;
                }

                if (next.ElementType == typeToFind)
                {
                    found.Add(next);
                }
                else if (throughOtherElements)
                {
                    foreach (var following in ((GrafcetElement)next).Next)
                    {
                        pending.Enqueue(following);
                    }
                }
            }

            return found;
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
