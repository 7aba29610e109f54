using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// A message of the program check: its level, its text and its place (rung and IL line, from 1).
    /// </summary>
    public class ProgramMessage
    {
        /// <summary>Gets or sets the level of the message.</summary>
        public MessageLevel Level { get; set; }

        /// <summary>Gets or sets the text of the message.</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the place of the rung the message is about.</summary>
        public RungLocation Location { get; set; }

        /// <summary>Gets or sets the IL line the message is about, from 1; 0 for the whole rung.</summary>
        public int Line { get; set; }
    }
}
