using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// A program message in the messages view, grouped by task and POU, then by rung, placed by its line.
    /// </summary>
    public class DebugMessageViewModel : DebugMessageViewModelBase
    {
        public DebugMessageViewModel(ProgramMessage message)
        {
            this.MessageBase = message;
        }

        /// <summary>Gets the message.</summary>
        public ProgramMessage MessageBase { get; private set; }

        /// <summary>Gets the rank of the message's task (the higher, the first).</summary>
        public int SectionRank
        {
            get { return this.MessageBase.Location.SectionRank; }
        }

        /// <summary>Gets the first group: the task and the POU.</summary>
        public string FirstGroupName
        {
            get { return this.MessageBase.Location.TaskName + " - " + this.MessageBase.Location.PouName; }
        }

        /// <summary>Gets the second group: the rung (and the Grafcet step holding it).</summary>
        public string SecondGroupName
        {
            get
            {
                var location = this.MessageBase.Location;
                var rung = string.IsNullOrEmpty(location.Rung.Name)
                    ? string.Format(CultureInfo.InvariantCulture, "Rung {0}", location.Rung.RungIndex)
                    : location.Rung.Name;
                return string.IsNullOrEmpty(location.StepName) ? rung : location.StepName + " - " + rung;
            }
        }

        /// <summary>Gets the place of the message in its rung: its IL line, 0 for the whole rung.</summary>
        public int Position
        {
            get { return this.MessageBase.Line; }
        }

        /// <summary>Gets the text shown.</summary>
        public string Text
        {
            get
            {
                return this.MessageBase.Line > 0
                    ? string.Format(CultureInfo.InvariantCulture, "Line {0}: {1}", this.MessageBase.Line, this.MessageBase.Text)
                    : this.MessageBase.Text;
            }
        }
    }
}
