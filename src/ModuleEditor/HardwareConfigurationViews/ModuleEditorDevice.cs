using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.HardwareConfigurationViews
{
    /// <summary>
    /// A device drawn on the graphic configuration: a frame with its reference, under its content (the
    /// area that takes clicks and drops). Its data context is the device's view model.
    /// </summary>
    public class ModuleEditorDevice : ContentControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleEditorDevice"/> class.
        /// </summary>
        public ModuleEditorDevice()
        {
            this.MinWidth = 70;
            this.MinHeight = 110;
            var frame = new FrameworkElementFactory(typeof(Border));
            frame.SetValue(Border.BorderBrushProperty, Brushes.Gray);
            frame.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            frame.SetValue(Border.MarginProperty, new Thickness(2));
            var grid = new FrameworkElementFactory(typeof(Grid));
            var reference = new FrameworkElementFactory(typeof(TextBlock));
            reference.SetBinding(TextBlock.TextProperty, new Binding("Reference"));
            reference.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            reference.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            reference.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            grid.AppendChild(reference);
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            frame.AppendChild(grid);
            this.Template = new ControlTemplate(typeof(ModuleEditorDevice)) { VisualTree = frame };
        }
    }
}
