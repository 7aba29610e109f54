using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The match of a key pressed in the ladder editor against the character of a shortcut.
    /// </summary>
    public static class LadderShortcutMatch
    {
        /// <summary>
        /// Tells whether the character a key types is the character of a shortcut. A shortcut with no
        /// character (run by its key alone, as a function key) is never matched by the character typed, which
        /// a key that types none leaves empty.
        /// </summary>
        public static bool IsCharacterTyped(string typedCharacter, string shortcutCharacter)
        {
            return !string.IsNullOrEmpty(shortcutCharacter) && string.Equals(typedCharacter, shortcutCharacter, StringComparison.OrdinalIgnoreCase);
        }
    }
}
