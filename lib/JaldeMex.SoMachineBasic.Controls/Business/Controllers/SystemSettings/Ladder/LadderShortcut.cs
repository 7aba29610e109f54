using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// A key of a shortcut set and the ladder action it runs.
    /// </summary>
    public class LadderShortcut
    {
        public LadderShortcut(LadderAction action, Key key, ModifierKeys modifierKeys = ModifierKeys.None)
        {
            this.Action = action;
            this.Key = key;
            this.ModifierKeys = modifierKeys;
            this.ShortcutKey = string.Empty;
            this.IsEnabledOnline = true;
        }

        public LadderAction Action { get; private set; }

        public Key Key { get; private set; }

        public ModifierKeys ModifierKeys { get; private set; }

        /// <summary>
        /// Gets or sets the character typed for the shortcut, or an empty string.
        /// </summary>
        public string ShortcutKey { get; set; }

        public Key AlternativeKey { get; set; }

        public ModifierKeys AlternativeModifierKeys { get; set; }

        public bool HasAlternativeShortcut
        {
            get { return this.AlternativeKey != Key.None; }
        }

        /// <summary>
        /// Gets or sets whether the shortcut runs while connected to the controller.
        /// </summary>
        public bool IsEnabledOnline { get; set; }
    }
}
