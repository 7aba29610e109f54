/*
 * Lists the keyboard shortcuts of the shortcut set named in the ladder editor settings being
 * edited. It keeps that list current as those settings change.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings.Views
{
    public partial class LadderEditorSettingsView : UserControl
    {

        public LadderEditorSettingsView()
        {
            InitializeComponent();
            // The handler also runs for the first DataContext, so the list is filled once the page
            // is bound.
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Follows the shortcut set chosen in the settings being edited.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var old = e.OldValue as SettingsViewModel<LadderEditorSettings>;
            if (old != null)
            {
                // Unsubscribing from the previous settings stops a replaced settings object from
                // still rebuilding this list.
                old.Values.PropertyChanged -= OnSettingsChanged;
            }

            var settings = e.NewValue as SettingsViewModel<LadderEditorSettings>;
            if (settings != null)
            {
                settings.Values.PropertyChanged += OnSettingsChanged;
                // Called at once with null arguments, which the handler never reads, so the list
                // matches the current set without waiting for a change.
                OnSettingsChanged(settings.Values, null);
            }
        }

        /// <summary>
        /// Shows the keys of the shortcut set chosen: the action and its key.
        /// </summary>
        private void OnSettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change rebuilds the list, not only a change of set name. A non-empty
            // ShortcutKey text wins over Key. For example, an action Copy with the Control
            // modifier and key C reads "Copy: Control+C", and with no modifier it reads "Copy: C".
            shortcutsControl.ItemsSource = DefaultShortcutSets.Get(((LadderEditorSettings)sender).ShortcutSetName).Shortcuts
                .Select(s => s.Action + ": " + (s.ModifierKeys == ModifierKeys.None ? string.Empty : s.ModifierKeys + "+")
                    + (s.ShortcutKey.Length > 0 ? s.ShortcutKey : s.Key.ToString()))
                .ToList();
        }
    }
}
