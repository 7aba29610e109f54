/*
 * Provides the navigation view and the selector that decides which top-level editor an event
 * shows. The selector maps the ActionType values NAVIGATION, FUNCTION and EMPTYACTIONTYPE to their
 * three templates. Anything else, including null or a non-ActionType item, goes to the base
 * selector.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    /// <summary>
    /// Interaction logic for EventAssistantNavigationView.xaml
    /// </summary>
    public partial class EventAssistantNavigationView
    {
        public EventAssistantNavigationView()
        {
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Manages the Event Assistant datatemplates based on the action type
    /// </summary>
    internal class EventTypeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Templates stay null until assigned, and returning a null template shows nothing.
        /// </summary>
        public DataTemplate EventAssistantNavigationTemplate { get; set; }
        public DataTemplate EventAssistantFunctionTemplate { get; set; }
        public DataTemplate EventAssistantEmptyTemplate { get; set; }
        public static DisplayEditorPresenter Presenter { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Unlike the cast in FunctionNameTemplateSelector, this type check lets null or
            // foreign items pass without throwing.
            if (item is ActionType)
            {
                switch ((ActionType)item)
                {
                    case ActionType.NAVIGATION:
                        return EventAssistantNavigationTemplate;
                    case ActionType.FUNCTION:
                        return EventAssistantFunctionTemplate;
                    case ActionType.EMPTYACTIONTYPE:
                        return EventAssistantEmptyTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
