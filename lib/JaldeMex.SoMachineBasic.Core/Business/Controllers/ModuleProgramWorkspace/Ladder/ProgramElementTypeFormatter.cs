using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Writes the name of a kind of program element for the user: its words split ("Shift bit register").
    /// </summary>
    public static class ProgramElementTypeFormatter
    {
        public static string ToString(ProgramElementTypes type)
        {
            var words = Regex.Replace(type.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
            return words.Substring(0, 1) + words.Substring(1).ToLowerInvariant();
        }
    }
}
