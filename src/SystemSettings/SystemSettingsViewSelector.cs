/*
 * Chooses the page template from a SystemSettingsTreeItemType value, with one template property
 * per page plus a default.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsViewSelector : DataTemplateSelector
    {
        public DataTemplate GeneralSettingsTemplate { get; set; }

        public DataTemplate LadderEditorSettingsTemplate { get; set; }

        public DataTemplate ConfigurationSettingsTemplate { get; set; }

        public DataTemplate ActivationSettingsTemplate { get; set; }

        public DataTemplate DefaultTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            // Null is returned when the container is not a FrameworkElement or the item is not
            // that enum, so no template is chosen.
            if ((element != null) && (item is SystemSettingsTreeItemType))
            {
                switch ((SystemSettingsTreeItemType)item)
                {
                    case SystemSettingsTreeItemType.General:
                        return GeneralSettingsTemplate;

                    case SystemSettingsTreeItemType.LadderEditor:
                        return LadderEditorSettingsTemplate;

                    case SystemSettingsTreeItemType.Configuration:
                        return ConfigurationSettingsTemplate;

                    case SystemSettingsTreeItemType.Activation:
                        return ActivationSettingsTemplate;

                    // None and any other unlisted value get DefaultTemplate, which is itself null
                    // if it was never set.
                    default:
                        return DefaultTemplate;
                }
            }

            return null;
        }
    }
}
