/*
 * Holds the function-editing view, a combo box for the function name above a content area, and the
 * selector that picks which function form to show. The selector maps a FunctionType value to one
 * of five templates assigned through its properties. It records the last choice in
 * SelectedDatatemplate so other code can read which form is active. Null items and unknown
 * function values fall back to the base selector, which yields no template.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    /// <summary>
    /// Interaction logic for EventAssistantFunctionView.xaml
    /// </summary>
    public partial class EventAssistantFunctionView
    {
        public EventAssistantFunctionView()
        {
            // Only loads the combo box and content control defined in the markup.
            this.InitializeComponent();
        }
    }

    /// <summary>
    /// Selects the function template of the Event Assistant depending on the function type
    /// </summary>
    internal class FunctionNameTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the SelectedDatatemplate
        /// </summary>
        public DataTemplate SelectedDatatemplate { get; set; }

        /// <summary>
        /// Gets or sets the EventAssistantFunctionSETTemplate
        /// </summary>
        public DataTemplate EventAssistantFunctionSETTemplate { get; set; }

        /// <summary>
        /// Gets or sets the EventAssistantFunctionFORCETemplate datatemplate
        /// </summary>
        public DataTemplate EventAssistantFunctionFORCETemplate { get; set; }

        /// <summary>
        /// Gets or sets the EventAssistantFunctionUNFORCETemplate datatemplate
        /// </summary>
        public DataTemplate EventAssistantFunctionUNFORCETemplate { get; set; }

        /// <summary>
        /// Gets or sets the EventAssistantFunctionTOGGLETemplate template
        /// </summary>
        public DataTemplate EventAssistantFunctionTOGGLETemplate { get; set; }

        /// <summary>
        /// Gets or sets the EventAssistantFunctionINCREMENTTemplate template
        /// </summary>
        public DataTemplate EventAssistantFunctionINCREMENTTemplate { get; set; }

        /// <summary>
        /// Gets or sets the presenter
        /// </summary>
        public static DisplayEditorPresenter Presenter { get; set; }

        /// <summary>
        /// Provides a data template based on the type of item passed parameter "item"
        /// </summary>
        /// <param name="item">item that has to be loaded</param>
        /// <param name="container">container (editor)</param>
        /// <returns>the dataTemplate matching the function type. Also updates SelectedDatatemplate</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item skips the switch and leaves SelectedDatatemplate as it was after the
            // previous call.
            if (item != null)
            {
                // The unboxing cast throws InvalidCastException for anything other than a boxed
                // FunctionType, so this selector must only receive FunctionType values.
                var functionType = (FunctionType)item;
                switch (functionType)
                {
                    // Each case stores the template before returning it, so SelectedDatatemplate
                    // matches the last template handed out for a known type; for example,
                    // FunctionType.INCREMENT stores and returns
                    // EventAssistantFunctionINCREMENTTemplate.
                    case FunctionType.SET:
                        SelectedDatatemplate = EventAssistantFunctionSETTemplate;
                        return EventAssistantFunctionSETTemplate;

                    case FunctionType.FORCE:
                        SelectedDatatemplate = EventAssistantFunctionFORCETemplate;
                        return EventAssistantFunctionFORCETemplate;

                    case FunctionType.UNFORCE:
                        SelectedDatatemplate = EventAssistantFunctionUNFORCETemplate;
                        return EventAssistantFunctionUNFORCETemplate;

                    case FunctionType.TOGGLE:
                        SelectedDatatemplate = EventAssistantFunctionTOGGLETemplate;
                        return EventAssistantFunctionTOGGLETemplate;

                    case FunctionType.INCREMENT:
                        SelectedDatatemplate = EventAssistantFunctionINCREMENTTemplate;
                        return EventAssistantFunctionINCREMENTTemplate;

                    // Unknown values clear SelectedDatatemplate and then fall through to the base
                    // selector, which returns null.
                    default:
                        SelectedDatatemplate = null;
                        break;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
