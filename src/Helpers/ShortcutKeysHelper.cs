/*
 * Turns a WPF key plus modifier state into the single character that key would type, by building a
 * Win32 keyboard state array and asking user32 ToAscii to translate the virtual key. GetAsciiKey
 * returns an empty string whenever the translation does not give exactly one character.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Input;

    using Application = System.Windows.Application;
    using Keys = System.Windows.Forms.Keys;

    /// <summary>
    /// Transform WPF key object into char.
    /// </summary>
    public static class ShortcutKeysHelper
    {
        /// <summary>
        /// Translates the specified virtual-key code and keyboard state to the corresponding Unicode character or characters.
        /// </summary>
        /// <param name="uVirtKey">A virtual-key code to be translated.</param>
        /// <param name="uScanCode">The hardware scan code of the key to be translated. The high-order bit of this value is set if the key is up (not pressed).</param>
        /// <param name="lpKeyState">A pointer to a 256-byte array that contains the current keyboard state. Each element (byte) in the array contains the state of one key. If the high-order bit of a byte is set, the key is down (pressed). The low bit, if set, indicates that the key is toggled on. In this function, only the toggle bit of the CAPS LOCK key is relevant. The toggle state of the NUM LOCK and SCROLL LOCK keys is ignored.</param>
        /// <param name="lpChar"> A pointer to the buffer that receives the translated character(s).</param>
        /// <param name="uFlags">Specifies whether a menu is active. This parameter must be 1 if a menu is active, or 0 otherwise.</param>
        /// <returns>If the specified virtual key is a dead-key character (accent or diacritic), this value is negative</returns>
        [DllImport("user32.dll")]
        private static extern int ToAscii(uint uVirtKey, uint uScanCode, byte[] lpKeyState, [Out] StringBuilder lpChar, uint uFlags);

        /// <summary>
        /// Gets the ascii key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="modifierKeys">The modifier keys.</param>
        /// <returns>The char value of the key and modifier key.</returns>
        public static string GetAsciiKey(Key key, ModifierKeys modifierKeys)
        {
            // ToAscii works on Win32 virtual-key codes, so the WPF Key is first mapped with
            // KeyInterop.
            var virtualKey = (Keys)KeyInterop.VirtualKeyFromKey(key);
    
            var keyStateList = new List<int>();

            if ((modifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                // Shift, Alt and Control are added directly as the ShiftKey, Menu and ControlKey
                // virtual-key values, which double as indexes into the keyboard state array below.
                keyStateList.Add((int)Keys.ShiftKey);
            }

            if ((modifierKeys & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                keyStateList.Add((int)Keys.Menu);
            }

            if ((modifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                keyStateList.Add((int)Keys.ControlKey);
            }

            byte[] keyBoardState;
            if (keyStateList.Any())
            {
                // ToAscii reads 256 bytes of state; the array grows past that only when a
                // collected value is larger, so every index fits.
                keyBoardState = new byte[System.Math.Max(keyStateList.Max() + 1, 256)];
                foreach (int index in keyStateList)
                {
                    // The high bit marks the key as down for ToAscii.
                    keyBoardState[index] = 0x80; // = 1000 0000
                }
            }
            else
            {
                ////Return empty string but need also all 256 elements in the array
                keyBoardState = new byte[256];
            }

            // ToAscii can write up to two characters, hence the capacity of 2; scan code 0 leaves
            // the key-up bit clear and flags 0 means no menu is active.
            var chars = new StringBuilder(2);
            int retVal = ToAscii((uint)virtualKey, 0, keyBoardState, chars, 0);
            // A return of 1 means exactly one character was written; 2, 0 and negative dead-key
            // results all fall through to the empty string.
            if (retVal == 1)
            {
                return chars[0].ToString(); ////Only a char is supported. That's why we return the first char of the StringBuilder. 
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
