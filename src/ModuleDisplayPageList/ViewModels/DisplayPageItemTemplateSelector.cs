using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels
{
    /// <summary>
    /// Chooses the template of an item of the display page tree. The templates the view gives show the members of
    /// data points, tables, dialogs and buttons (Alias, TableMonoName, LinkedMonoTable...), which the display tree's
    /// items don't have: an item of the display tree gets the page tree template, its name edited in place (its
    /// renaming mode drives the edition) between its fixed texts, over its children.
    /// </summary>
    public class DisplayPageItemTemplateSelector : DataTemplateSelector
    {
        private HierarchicalDataTemplate _pageTreeTemplate;

        public DataTemplate DataPointTemplate { get; set; }

        public DataTemplate ButtonsAndDialogsTemplate { get; set; }

        public DataTemplate DataPageLoadTemplate { get; set; }

        public DataTemplate GraphicTemplate { get; set; }

        public DataTemplate MultiTableTemplate { get; set; }

        public DataTemplate TableTemplate { get; set; }

        public DataTemplate UserControlDialogTemplate { get; set; }

        public DataTemplate SimpleTemplate { get; set; }

        public DataTemplate TopMenuButtonsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is DisplayTreeItemViewModel))
            {
                return base.SelectTemplate(item, container);
            }

            return this._pageTreeTemplate ?? (this._pageTreeTemplate = CreatePageTreeTemplate());
        }

        private static HierarchicalDataTemplate CreatePageTreeTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.SetBinding(FrameworkElement.ToolTipProperty, new Binding("ToolTipText"));
            panel.AppendChild(CreateText("LeftFixedText"));

            var name = new FrameworkElementFactory(typeof(EditableTextBlock));
            name.SetBinding(EditableTextBlock.TextProperty, new Binding("Name") { Mode = BindingMode.TwoWay });
            name.SetBinding(EditableTextBlock.ControllerProperty, new Binding());
            name.SetBinding(UIElement.IsEnabledProperty, new Binding("IsEnabled"));
            name.SetValue(FrameworkElement.MarginProperty, new Thickness(3, 0, 3, 0));
            panel.AppendChild(name);
            panel.AppendChild(CreateText("RightFixedText"));

            return new HierarchicalDataTemplate(typeof(DisplayTreeItemViewModel))
            {
                ItemsSource = new Binding("Children"),
                VisualTree = panel
            };
        }

        private static FrameworkElementFactory CreateText(string path)
        {
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            return text;
        }
    }
}
