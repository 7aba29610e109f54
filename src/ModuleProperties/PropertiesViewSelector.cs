/*
 * A WPF template selector that picks a named DataTemplate from the container's resources based on
 * a PropertiesTreeItemType item. Any other enum value, including None, maps to "noTemplate". A
 * non-enum item or a container that is not a FrameworkElement yields null.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class PropertiesViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            // The nullable cast is non-null only when the item is a boxed PropertiesTreeItemType,
            // which makes the unboxing below valid.
            if (element != null && item as PropertiesTreeItemType? != null)
            {
                switch ((PropertiesTreeItemType) item)
                {
                    case PropertiesTreeItemType.UserInformations:
                        // FindResource searches up the element tree and throws if the key is not
                        // found there.
                        return element.FindResource("userInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.CompanyInformations:
                        return element.FindResource("companyInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ProjectInformations:
                        return element.FindResource("projectInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ProjectProtection:
                        return element.FindResource("projectProtectionTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ApplicationProtection:
                        return
                            element.FindResource("applicationProtectionTemplate") as DataTemplate;

                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
                }
            }

            // Returning null leaves template choice to the default WPF behaviour.
            return null;
        }
    }
}
