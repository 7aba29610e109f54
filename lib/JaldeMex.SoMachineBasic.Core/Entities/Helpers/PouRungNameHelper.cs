using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Helpers
{
    /// <summary>
    /// Builds the text shown before a rung's name: its number in its POU (Rung n, or Transition n).
    /// </summary>
    public static class PouRungNameHelper
    {
        public static string RungTextBefore(RungEntity rung, PouType pouType)
        {
            var prefix = pouType == PouType.State ? "Transition" : "Rung";
            return string.IsNullOrEmpty(rung.Name)
                ? string.Format("{0} {1}", prefix, rung.RungIndex)
                : string.Format("{0} {1} - ", prefix, rung.RungIndex);
        }
    }
}
