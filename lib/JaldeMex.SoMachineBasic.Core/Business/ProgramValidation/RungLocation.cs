using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The place of a rung in the program: its task (and the task's rank), its POU and the rung.
    /// </summary>
    public class RungLocation
    {
        /// <summary>Rank of the master task: its messages come first.</summary>
        public const int MastRank = 4;

        /// <summary>Rank of the periodic task.</summary>
        public const int PeriodicRank = 3;

        /// <summary>Rank of the event tasks.</summary>
        public const int EventRank = 2;

        /// <summary>Rank of the free POUs.</summary>
        public const int FreeRank = 1;

        /// <summary>Gets the name of the task.</summary>
        public string TaskName { get; private set; }

        /// <summary>Gets the rank of the task (the higher, the first).</summary>
        public int SectionRank { get; private set; }

        /// <summary>Gets the POU holding the rung.</summary>
        public ProgramOrganizationUnits Pou { get; private set; }

        /// <summary>
        /// Gets the POU's name as the program tree shows it: a subroutine's name or SR number, else the
        /// POU's number and its name (the number alone when it has none).
        /// </summary>
        public string PouName
        {
            get
            {
                var subroutine = this.Pou as Subroutine;
                return subroutine != null ? subroutine.LinkName
                    : string.IsNullOrEmpty(this.Pou.Name) ? this.Pou.PouIndex.ToString(CultureInfo.InvariantCulture) : this.Pou.PouIndex + " - " + this.Pou.Name;
            }
        }

        /// <summary>Gets the IL/ladder POU holding the rung (a Grafcet step for a Grafcet POU).</summary>
        public IlLadderPou RungOwner { get; private set; }

        /// <summary>Gets the rung.</summary>
        public RungEntity Rung { get; private set; }

        /// <summary>
        /// Gets the Grafcet step holding the rung as the program tree names it ("Step 1", with the step's name when it
        /// has one), "Transitions" for a transition's rung, empty outside a Grafcet POU.
        /// </summary>
        public string StepName
        {
            get
            {
                var step = this.RungOwner as GrafcetStepPou;
                if (step == null)
                {
                    return string.Empty;
                }

                var name = step.IsTransition ? "Transitions" : "Step " + step.StepNumber.ToString(CultureInfo.InvariantCulture);
                return string.IsNullOrEmpty(step.Name) ? name : name + " - " + step.Name;
            }
        }

        /// <summary>
        /// Lists every rung of the program, task by task (master, periodic, events, free), POU by POU.
        /// </summary>
        public static IEnumerable<RungLocation> AllRungs(SoftwareConfiguration program)
        {
            foreach (var pou in program.MastPous)
            {
                foreach (var location in Rungs("MAST", MastRank, pou))
                {
                    yield return location;
                }
            }

            foreach (var pou in program.PeriodicPous)
            {
                foreach (var location in Rungs("FAST", PeriodicRank, pou))
                {
                    yield return location;
                }
            }

            foreach (var pou in program.EventPous)
            {
                foreach (var location in Rungs("EVENT", EventRank, pou))
                {
                    yield return location;
                }
            }

            foreach (var pou in program.FreePous)
            {
                foreach (var location in Rungs("FREE", FreeRank, pou))
                {
                    yield return location;
                }
            }
        }

        private static IEnumerable<RungLocation> Rungs(string task, int rank, ProgramOrganizationUnits pou)
        {
            var owners = new List<IlLadderPou>();
            var grafcet = pou as GrafcetPou;
            if (grafcet != null)
            {
                owners.AddRange(grafcet.Elements.OfType<GrafcetCellElement>().Select(e => e.ElementPou));
            }
            else if (pou is IlLadderPou)
            {
                owners.Add((IlLadderPou)pou);
            }

            foreach (var owner in owners)
            {
                foreach (var rung in owner.RungEntities)
                {
                    yield return new RungLocation { TaskName = task, SectionRank = rank, Pou = pou, RungOwner = owner, Rung = rung };
                }
            }
        }
    }
}
