/*
 * Picks the editor template for the item selected in the report configuration tree from the item's
 * Type, looking it up on the container by resource key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
	public class ReportViewSelector : DataTemplateSelector
    {
		public override DataTemplate SelectTemplate(
			object item,
			DependencyObject container)
		{
			FrameworkElement element = container as FrameworkElement;
			ReportTreeItemViewModel menu = item as ReportTreeItemViewModel;

			// The result is null unless the container is a FrameworkElement and the item is a
			// ReportTreeItemViewModel; FindResource throws if a key is not defined.
			if (element != null && menu != null)
			{
			    ReportTreeItemType type = menu.Type;
                switch (type)
			    {
			        case ReportTreeItemType.PageInformations:
                        return element.FindResource("pageSetupTemplate") as DataTemplate;
                    case ReportTreeItemType.SubReportConfiguration:
                        return element.FindResource("subReportConfigurationTemplate") as DataTemplate;
                    // Boolean parameter items use the display configuration template, and any
                    // other type gets "noTemplate".
                    case ReportTreeItemType.BooleanParameterConfiguration:
                        return element.FindResource("subReportDisplayConfigurationTemplate") as DataTemplate;
                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
			    }
			}
			return null;
		}
    }
}
