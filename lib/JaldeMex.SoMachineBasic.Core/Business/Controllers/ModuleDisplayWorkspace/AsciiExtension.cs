namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Checks that a text can be written in the 8-bit character set of the display.
    /// </summary>
    public static class AsciiExtension
    {
        /// <summary>
        /// Gets the index of the first character the display can't show, or -1 when every character fits:
        /// the printable ASCII characters when <paramref name="forceAscii"/> is set, else the printable
        /// characters of the extended (Latin-1) set.
        /// </summary>
        /// <param name="text">The text to check.</param>
        /// <param name="forceAscii">Whether only the 7-bit ASCII characters are allowed.</param>
        public static int IsSerializable(string text, bool forceAscii)
        {
            if (text == null)
            {
                return -1;
            }

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                bool printable = c >= 0x20 && c != 0x7F && (c < 0x80 || (!forceAscii && c >= 0xA0 && c <= 0xFF));
                if (!printable)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
