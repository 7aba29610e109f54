/*
 * Defines five fixed sets of ladder editor shortcuts, each pairing a ladder action with a key and
 * an optional modifier, and lets callers list them or pick one by name. The sets are static
 * readonly fields built once; All returns them in declaration order, and Get searches only All, so
 * a new set must be both declared as a field and added to the array in All before Get can find it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The shortcut sets of the ladder editor: the European set and those of other editors' habits
    /// (American, and the two Asian sets).
    /// </summary>
    public static class DefaultShortcutSets
    {
        /// <summary>
        /// The default set and the fallback of Get: F2 to F10, where Shift with a key gives the
        /// parallel, negated, falling-edge or other paired action of that key. F9 is the one key
        /// without a Shift entry.
        /// </summary>
        public static readonly ShortcutSet SoMachineShortcutSet = new ShortcutSet("SoMachine", new[]
        {
            new LadderShortcut(LadderAction.NormallyOpenContact, Key.F2),
            new LadderShortcut(LadderAction.ParallelNormallyOpenContact, Key.F2, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.NormallyClosedContact, Key.F3),
            new LadderShortcut(LadderAction.ParallelNormallyClosedContact, Key.F3, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.RisingEdgeContact, Key.F4),
            new LadderShortcut(LadderAction.FallingEdgeContact, Key.F4, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.Coil, Key.F5),
            new LadderShortcut(LadderAction.NegatedCoil, Key.F5, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.SetCoil, Key.F6),
            new LadderShortcut(LadderAction.ResetCoil, Key.F6, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.HorizontalLine, Key.F7),
            new LadderShortcut(LadderAction.VerticalLine, Key.F7, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.ComparisonBlock, Key.F8),
            new LadderShortcut(LadderAction.OperationBlock, Key.F8, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.OpenFunctionBlocksMenu, Key.F9),
            new LadderShortcut(LadderAction.JumpToLabel, Key.F10),
            new LadderShortcut(LadderAction.CallSubroutine, Key.F10, ModifierKeys.Shift)
        });

        /// <summary>
        /// F9 appears twice here: alone it gives a horizontal line, and with Shift it gives free
        /// drawing. F5 gives a normally open contact here but a coil in the first set, so one key
        /// can mean different actions in different sets.
        /// </summary>
        public static readonly ShortcutSet MelsoftShortcutSet = new ShortcutSet("Melsoft", new[]
        {
            new LadderShortcut(LadderAction.NormallyOpenContact, Key.F5),
            new LadderShortcut(LadderAction.ParallelNormallyOpenContact, Key.F5, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.NormallyClosedContact, Key.F6),
            new LadderShortcut(LadderAction.ParallelNormallyClosedContact, Key.F6, ModifierKeys.Shift),
            new LadderShortcut(LadderAction.Coil, Key.F7),
            new LadderShortcut(LadderAction.OperationBlock, Key.F8),
            new LadderShortcut(LadderAction.HorizontalLine, Key.F9),
            new LadderShortcut(LadderAction.VerticalLine, Key.F10),
            new LadderShortcut(LadderAction.FreeDrawing, Key.F9, ModifierKeys.Shift)
        });

        /// <summary>
        /// Uses letter keys without modifiers, and each entry also sets ShortcutKey to the text
        /// shown for it. The normally closed contact pairs Key.Oem2 with the text "/".
        /// </summary>
        public static readonly ShortcutSet SysmacShortcutSet = new ShortcutSet("Sysmac", new[]
        {
            new LadderShortcut(LadderAction.NormallyOpenContact, Key.C) { ShortcutKey = "C" },
            new LadderShortcut(LadderAction.NormallyClosedContact, Key.Oem2) { ShortcutKey = "/" },
            new LadderShortcut(LadderAction.ParallelNormallyOpenContact, Key.W) { ShortcutKey = "W" },
            new LadderShortcut(LadderAction.ParallelNormallyClosedContact, Key.X) { ShortcutKey = "X" },
            new LadderShortcut(LadderAction.Coil, Key.O) { ShortcutKey = "O" },
            new LadderShortcut(LadderAction.NegatedCoil, Key.Q) { ShortcutKey = "Q" },
            new LadderShortcut(LadderAction.VerticalLine, Key.V) { ShortcutKey = "V" },
            new LadderShortcut(LadderAction.HorizontalLine, Key.H) { ShortcutKey = "H" }
        });

        /// <summary>
        /// The smallest set: five unmodified function keys. It is the only set with CloseBranch,
        /// and it shares OpenBranch with the last set.
        /// </summary>
        public static readonly ShortcutSet BasicLiteShortcutSet = new ShortcutSet("BasicLite", new[]
        {
            new LadderShortcut(LadderAction.NormallyOpenContact, Key.F2),
            new LadderShortcut(LadderAction.NormallyClosedContact, Key.F3),
            new LadderShortcut(LadderAction.Coil, Key.F7),
            new LadderShortcut(LadderAction.OpenBranch, Key.F8),
            new LadderShortcut(LadderAction.CloseBranch, Key.F9)
        });

        /// <summary>
        /// Every entry needs Alt. Alt+F7 is left unassigned, so the keys run from F2 to F6 and then
        /// F8.
        /// </summary>
        public static readonly ShortcutSet RockwellShortcutSet = new ShortcutSet("Rockwell", new[]
        {
            new LadderShortcut(LadderAction.NormallyOpenContact, Key.F2, ModifierKeys.Alt),
            new LadderShortcut(LadderAction.NormallyClosedContact, Key.F3, ModifierKeys.Alt),
            new LadderShortcut(LadderAction.Coil, Key.F4, ModifierKeys.Alt),
            new LadderShortcut(LadderAction.SetCoil, Key.F5, ModifierKeys.Alt),
            new LadderShortcut(LadderAction.ResetCoil, Key.F6, ModifierKeys.Alt),
            new LadderShortcut(LadderAction.OpenBranch, Key.F8, ModifierKeys.Alt)
        });

        /// <summary>
        /// Gets every shortcut set.
        /// </summary>
        public static IEnumerable<ShortcutSet> All
        {
            // Builds a new array on each get, so a caller that changes the returned array leaves
            // the fields and later calls unaffected.
            get { return new[] { SoMachineShortcutSet, MelsoftShortcutSet, SysmacShortcutSet, BasicLiteShortcutSet, RockwellShortcutSet }; }
        }

        /// <summary>
        /// Gets the set of a name, or the European set for an unknown name.
        /// </summary>
        public static ShortcutSet Get(string name)
        {
            // Compares names ordinally and ignoring case, so "basiclite" finds the fourth set. A
            // name that matches no set yields the first set instead of null.
            return All.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? SoMachineShortcutSet;
        }
    }
}
