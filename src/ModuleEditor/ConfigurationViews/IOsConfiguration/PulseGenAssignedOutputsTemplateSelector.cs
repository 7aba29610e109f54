namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    #region Using Directives

    using System.Windows;
    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// The pulse gen template selector class
    /// </summary>
    public class PulseGenAssignedOutputsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (element != null)
            {
                if (item is JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum)
                {
                    var numeration = (JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum)item;

                    switch (numeration)
                    {
                        case JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.PtoPls:
                            return element.FindResource("PlsAssignedOutputsTemplate") as DataTemplate;

                        case JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.PtoPwm:
                            return element.FindResource("PwmAssignedOutputsTemplate") as DataTemplate;

                        case JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.PtoPto:
                            return element.FindResource("PtoAssignedOutputsTemplate") as DataTemplate;

                        case JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.PtoFrequencyGenerator:
                            return element.FindResource("FrequencyGeneratorAssignedOutputsTemplate") as DataTemplate;

                        default:
                            return element.FindResource("NotConfiguredPulseGenAssignedOutputsTemplate") as DataTemplate;
                    }
                }
                else
                {
                    return element.FindResource("NotConfiguredPulseGenAssignedOutputsTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
