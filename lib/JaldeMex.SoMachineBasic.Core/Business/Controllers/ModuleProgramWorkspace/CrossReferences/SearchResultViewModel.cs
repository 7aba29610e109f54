using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// A place where the searched object is used: an instruction line of a rung, or a rung comment.
    /// </summary>
    public class SearchResultViewModel
    {
        /// <summary>Gets or sets the rung.</summary>
        public RungLocation Location { get; set; }

        /// <summary>Gets or sets where the object was found: in the program or in a comment.</summary>
        public SearchOptions FoundIn { get; set; }

        /// <summary>Gets or sets the instruction line, from 1; 0 for the comment or a ladder element not written in the lines.</summary>
        public int Line { get; set; }

        /// <summary>Gets or sets the text found (the line or the comment).</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the address of the object found.</summary>
        public string BaseObjectAddress { get; set; }

        /// <summary>Gets or sets the symbol of the object found, empty when none.</summary>
        public string Symbol { get; set; }

        /// <summary>Gets the kind of tree node the result opens: the rung.</summary>
        public ProgramTreeItemType TreeItemType
        {
            get { return ProgramTreeItemType.IlLadderRungNode; }
        }

        /// <summary>Gets the task and POU of the result, and the Grafcet step holding it.</summary>
        public string PouName
        {
            get { return this.Location.TaskName + " - " + this.Location.PouName + (string.IsNullOrEmpty(this.Location.StepName) ? string.Empty : " - " + this.Location.StepName); }
        }

        /// <summary>Gets the rung of the result, by its index.</summary>
        public int RungIndex
        {
            get { return this.Location.Rung.RungIndex; }
        }
    }
}
