using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The monitored variable of the selected graph page (bar graph, VU meter): its property objects, found
    /// by name on the page as the double bar graph's selectors are, and forgotten when another page is
    /// selected (<c>SelectedPage</c> sets their fields to null).
    /// </summary>
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        /// <summary>Gets the variable the selected graph shows.</summary>
        public ContentSelectorProperty VariableMonitoredProperty
        {
            get { return _variableMonitoredProperty ?? (_variableMonitoredProperty = GraphProperty<ContentSelectorProperty>("GraphValue")); }
        }

        /// <summary>Gets the unit of the selected graph.</summary>
        public ContentSelectorProperty VariableMonitoredUnitProperty
        {
            get { return _variableMonitoredUnitProperty ?? (_variableMonitoredUnitProperty = GraphProperty<ContentSelectorProperty>("Unit")); }
        }

        /// <summary>Gets the minimum of the selected graph.</summary>
        public ContentSelectorProperty VariableMonitoredMinProperty
        {
            get { return _variableMonitoredMinProperty ?? (_variableMonitoredMinProperty = GraphProperty<ContentSelectorProperty>("Min")); }
        }

        /// <summary>Gets the maximum of the selected graph.</summary>
        public ContentSelectorProperty VariableMonitoredMaxProperty
        {
            get { return _variableMonitoredMaxProperty ?? (_variableMonitoredMaxProperty = GraphProperty<ContentSelectorProperty>("Max")); }
        }

        /// <summary>Gets whether the user may edit the selected graph's value on the display.</summary>
        private BoolProperty editVariableMonitoredProperty
        {
            get { return _editVariableMonitoredProperty ?? (_editVariableMonitoredProperty = GraphProperty<BoolProperty>("Edit")); }
        }

        private T GraphProperty<T>(string name) where T : DisplayValidatorViewModel
        {
            var graph = SelectedPage as GraphTemplate;
            T property = graph != null ? graph.FirstOrDefault(a => a.Name == name) as T : null;
            if (property != null)
            {
                property.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
            }

            return property;
        }
    }
}
