using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// A named set of ladder shortcuts; each set has its toolbar.
    /// </summary>
    public class ShortcutSet
    {
        public ShortcutSet(string name, IEnumerable<LadderShortcut> shortcuts)
        {
            this.Name = name;
            this.Shortcuts = new List<LadderShortcut>(shortcuts);
        }

        public string Name { get; private set; }

        public List<LadderShortcut> Shortcuts { get; private set; }
    }
}
