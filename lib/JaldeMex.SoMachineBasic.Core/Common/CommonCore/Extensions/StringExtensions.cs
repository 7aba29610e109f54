using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions
{
    /// <summary>
    /// Text rules shared by the editors.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Tells whether every character of a text is an ASCII or an extended ASCII (Latin-1) character.
        /// </summary>
        public static bool IsAsciiOrExtended(this string text)
        {
            return text != null && text.All(c => c <= 0xFF);
        }
    }
}
