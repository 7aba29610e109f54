/*
 * Chooses which pulse generator settings template a content presenter shows by matching the bound
 * PtoTypeEnum value to a resource key, looked up from the container through its resource tree.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public class PulseGenSpecificConfigurationTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Only a boxed PtoTypeEnum selects a specific template; any other item type skips the
            // switch entirely.
            if (element != null && item is PtoTypeEnum)
            {
                PtoTypeEnum operatingMode = (PtoTypeEnum)item;

                switch (operatingMode)   
                { 
                    case PtoTypeEnum.Pls:
                        return element.FindResource("plsTemplate") as DataTemplate;
                    case PtoTypeEnum.Pwm:
                        return element.FindResource("pwmTemplate") as DataTemplate;
                    case PtoTypeEnum.Pto:
                        return element.FindResource("ptoTemplate") as DataTemplate;
                    case PtoTypeEnum.FreqGen:
                        return element.FindResource("freqGenTemplate") as DataTemplate;
                }
            }

            // Items that are not a PtoTypeEnum, and enum values outside the four handled cases,
            // get the not-configured template.
            return element.FindResource("notConfiguredTemplate") as DataTemplate;
        }
    }
}
