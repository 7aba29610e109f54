using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// Reads numbers from the catalog's texts.
    /// </summary>
    public static class TryParseHelper
    {
        /// <summary>
        /// Reads an integer, 0 when the text holds none.
        /// </summary>
        public static int TryParseInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
