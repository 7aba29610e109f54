/*
 * Maps a bound item to one of the DataTemplates assigned to this selector's properties. The item
 * must be a TemplateType enum value, and the switch picks the template for that kind of display
 * item. Some kinds share a template: both control table kinds, and trend history with curve. An
 * enum value with no case gets NoTemplate, while an item that is not a TemplateType gets null,
 * which leaves WPF to its default presentation.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    public class DisplayItemsGridTemplateSelector : DataTemplateSelector
    {
        #region TEMPLATE_PROPERTY
        /// <summary>
        /// Fallback for TemplateType values the switch does not name; if it is left unset, those
        /// items also get null.
        /// </summary>
        public DataTemplate NoTemplate
        {
            get;
            set;
        }
        public DataTemplate MenuItemTemplate
        {
            get;
            set;
        }
        public DataTemplate MonitorItemTemplate
        {
            get;
            set;
        }
        public DataTemplate CtrlTableItemTemplate
        {
            get;
            set;
        }
        public DataTemplate GraphItemTemplate
        {
            get;
            set;
        }
        public DataTemplate GraphDoubleTemplate
        {
            get;
            set;
        }
        public DataTemplate AlarmVizuItemTemplate
        {
            get;
            set;
        }
        #endregion
        #region METHOD
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is TemplateType)
            {
                TemplateType result = (TemplateType)item;
                switch (result)
                {
                    case TemplateType.Menu:
                        return this.MenuItemTemplate;
                    case TemplateType.Monitor:
                        return this.MonitorItemTemplate;
                    case TemplateType.CtrlTable:
                    // UnknownCtrlTable falls through to the same template as CtrlTable.
                    case TemplateType.UnknownCtrlTable:
                        return this.CtrlTableItemTemplate;
                    case TemplateType.TrendHist:
                    case TemplateType.Curve:
                        return this.GraphItemTemplate;
                    case TemplateType.TwoTrendHist:
                        return this.GraphDoubleTemplate;
                    case TemplateType.AlarmVizu:
                        return this.AlarmVizuItemTemplate;
                }
                return this.NoTemplate;
            }
            return null;
        }
        #endregion
    }
}
