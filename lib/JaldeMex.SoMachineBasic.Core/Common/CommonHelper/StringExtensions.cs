namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Helpers on strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Cuts a text to a length, ending it with a suffix when it was cut.
        /// </summary>
        public static string Truncate(this string text, int maxLength, string suffix)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength - suffix.Length) + suffix;
        }
    }
}
