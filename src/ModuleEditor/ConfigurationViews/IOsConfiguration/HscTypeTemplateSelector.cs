namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

    /// <summary>
    /// Template selector for Hsc types.
    /// </summary>
    public class HscTypeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Select treatment according to Fast counter type
        /// </summary>
        /// <param name="item">Current Hsc type</param>
        /// <param name="container">Container ( normally DevExpress grid)</param>
        /// <returns>Relevant template depending on selected Hsc type </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item is HscViewModelTypeEnum)
            {
                HscViewModelTypeEnum hscType = (HscViewModelTypeEnum)item;
                switch (hscType)
                {
                    case HscViewModelTypeEnum.NotConfigured:
                        return element.FindResource("notConfiguredTemplate") as DataTemplate;

                    case HscViewModelTypeEnum.FrequencyMeter:
                        return element.FindResource("frequencyMeterTemplate") as DataTemplate;

                    default:
                        return element.FindResource("defaultTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
