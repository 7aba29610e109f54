/*
 * Chooses the toolbar template for the active shortcut set. Each of the five DefaultShortcutSets
 * entries maps to one of the template properties.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public class LadderToolbarTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate SoMachineBasicToolbarTemplate { get; set; }

        public DataTemplate MitsubishiToolbarTemplate { get; set; }

        public DataTemplate OmronToolbarTemplate { get; set; }

        public DataTemplate SiemensToolbarTemplate { get; set; }

        public DataTemplate RockwellToolbarTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Returns null when the container is not a FrameworkElement, the item is not a
            // ShortcutSet, or the set matches none of the five defaults under ==.
            if (element != null && item is ShortcutSet)
            {
                ShortcutSet shortcutSet = (ShortcutSet)item;
                if (shortcutSet == DefaultShortcutSets.SoMachineShortcutSet)
                {
                    return SoMachineBasicToolbarTemplate;
                }

                if (shortcutSet == DefaultShortcutSets.MelsoftShortcutSet)
                {
                    return MitsubishiToolbarTemplate;
                }

                if (shortcutSet == DefaultShortcutSets.SysmacShortcutSet)
                {
                    return OmronToolbarTemplate;
                }

                if (shortcutSet == DefaultShortcutSets.BasicLiteShortcutSet)
                {
                    return SiemensToolbarTemplate;
                }

                if (shortcutSet == DefaultShortcutSets.RockwellShortcutSet)
                {
                    return RockwellToolbarTemplate;
                }
            }

            return null;
        }
    }
}
