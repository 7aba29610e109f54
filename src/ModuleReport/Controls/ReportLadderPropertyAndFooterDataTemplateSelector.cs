/*
 * Chooses the item template for each ladder element in the report's rung preview. Elements that
 * were given a footnote number get FooterNodeDataTemplate so the number can be shown, and all
 * others get DefaultDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    /// <summary>
    /// This item template is used to control the template or showed while in ladder preview for report.
    /// </summary>
    public class ReportLadderPropertyAndFooterDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultDataTemplate { get; set; }
        public DataTemplate FooterNodeDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            LadderElementViewModel element = item as LadderElementViewModel;
            // ReportRepository.GetLadderRung fills ReportFootnote only for elements whose operand
            // has a symbol or a comment; items that are not a LadderElementViewModel also take the
            // default.
            if (element == null || string.IsNullOrEmpty(element.ReportFootnote))
            {
                return DefaultDataTemplate;
            }
            return FooterNodeDataTemplate;
        }
    }
}
