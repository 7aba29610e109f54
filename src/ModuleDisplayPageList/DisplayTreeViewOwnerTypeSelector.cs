/*
 * Picks the WPF data template for each tree entry from the owner type of its
 * DisplayTreeItemViewModel, using template properties that are assigned before the tree renders.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    public class DisplayTreeViewOwnerTypeSelector : DataTemplateSelector
    {
        public DataTemplate EditableTextBlockTemplate { get; set; }

        public DataTemplate LabelAndEditableTextBlockTemplate { get; set; }

        public DataTemplate UserLabelLanguageTreeViewItemTemplate { get; set; }

        public DataTemplate ButtonTreeViewItemTemplate { get; set; }

        public static DisplayPageListPresenter Presenter { get; set; }

        public override DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            if (item is DisplayTreeItemViewModel)
            {
                DisplayTreeItemViewModel dtItem = item as DisplayTreeItemViewModel;

                // HmiStatus, ApplicationInformation and AddDevice all share the button template,
                // so an AddDevice entry is drawn as a button rather than as editable text.
                if (dtItem.Type == ApplicationOwnerType.HmiStatus ||
                   dtItem.Type == ApplicationOwnerType.ApplicationInformation ||
                   dtItem.Type == ApplicationOwnerType.AddDevice)
                {
                    // If this template property was never assigned, null is returned and WPF falls
                    // back to its default rendering.
                    return ButtonTreeViewItemTemplate;
                }
                else if (dtItem.Type == ApplicationOwnerType.UserLabel)
                {
                    return UserLabelLanguageTreeViewItemTemplate;
                }

                // Every other owner type, including any value not tested above, gets the editable
                // text block.
                return EditableTextBlockTemplate;
            }
            
            // Items that are not DisplayTreeItemViewModel, null included, get the base selector's
            // choice.
            return base.SelectTemplate(item, container);
        }       
    }
    
}
