using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// Logic to choose the appropriate DataTemplate for the item selected in the commissioning tree view
    /// </summary>
    public class ModuleCommissioningViewSelector : DataTemplateSelector
    {
        #region Public methods

        /// <summary>
        /// Select a DataTemplate based on the item object which is about to be displayed.
        /// </summary>
        /// <param name="item">The data object that has been selected.</param>
        /// <param name="container">The UI element to which the template will be applied.</param>
        /// <returns>The DataTemplate to use for the item. May return null to use the default data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            if ((element != null) && (item is CommissioningTreeItemType))
            {
                var treeItem = (CommissioningTreeItemType) item;
                switch (treeItem)
                {
                    case CommissioningTreeItemType.Connection:
                        return element.FindResource("connectionTemplate") as DataTemplate;
                    case CommissioningTreeItemType.FirmwareUpdate:
                        return element.FindResource("firmwareUpdateTemplate") as DataTemplate;
                    case CommissioningTreeItemType.MemoryManagement:
                        return element.FindResource("memoryManagementTemplate") as DataTemplate;
                    case CommissioningTreeItemType.CheckPlc:
                        return element.FindResource("CheckPlcTemplate") as DataTemplate;
                    case CommissioningTreeItemType.RtcTime:
                        return element.FindResource("RtcTimeTemplate") as DataTemplate;
                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
                }
            }
            return null;
        }
        #endregion
    }
}
