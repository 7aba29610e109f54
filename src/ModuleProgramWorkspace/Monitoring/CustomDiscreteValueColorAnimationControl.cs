/*
 * Shows or hides a template rectangle named colorRectangle according to a monitored value. It sets
 * the rectangle's Visibility through a MultiBinding. The converter receives the property at the
 * path named by ValueName, followed by Descriptor and ElementType from the DataContext. The
 * binding is built when the template is applied, and again whenever ValueName changes after that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public class CustomDiscreteValueColorAnimationControl : Control
    {
        /// <summary>
        /// One converter instance is shared by every control of this type.
        /// </summary>
        private static readonly MonitoringValueToColorConverter BooleanMultiConverter = new MonitoringValueToColorConverter();

        public string ValueName
        {
            get { return (string)GetValue(ValueNameProperty); }
            set { SetValue(ValueNameProperty, value); }
        }

        public static readonly DependencyProperty ValueNameProperty =
            DependencyProperty.Register("ValueName", typeof(string), typeof(CustomDiscreteValueColorAnimationControl),
                new UIPropertyMetadata(string.Empty, OnValueNameChanged));

        /// <summary>
        /// Stays null until OnApplyTemplate has run.
        /// </summary>
        private Rectangle _colorRectangle;

        private static void OnValueNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomDiscreteValueColorAnimationControl;
            if (control == null) return;

            // A ValueName set before the template exists, as from XAML, is skipped here;
            // OnApplyTemplate builds the binding later.
            if (control._colorRectangle == null) return;

            control.CreateBinding();
        }

        static CustomDiscreteValueColorAnimationControl()
        {
            // Makes WPF look up this control's default style, and with it its template, by this
            // type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomDiscreteValueColorAnimationControl),
                new FrameworkPropertyMetadata(typeof(CustomDiscreteValueColorAnimationControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must provide a Rectangle with this name, because CreateBinding uses it
            // without a null check.
            _colorRectangle = Template.FindName("colorRectangle", this) as Rectangle;

            CreateBinding();
        }

        private void CreateBinding()
        {
            var multiBinding = new MultiBinding();
            multiBinding.Converter = BooleanMultiConverter;

            // The path is relative to the DataContext; with an empty ValueName the binding targets
            // the DataContext itself.
            var valueBinding = new Binding(ValueName);

            // Two-way mode is set only when there is a real path, since WPF rejects a two-way
            // binding without a path.
            if (!string.IsNullOrEmpty(ValueName))
            {
                valueBinding.Mode = BindingMode.TwoWay;
                multiBinding.Mode = BindingMode.TwoWay;
            }

            multiBinding.Bindings.Add(valueBinding);

            // The converter receives its values in this order: the monitored value, then
            // Descriptor, then ElementType.
            multiBinding.Bindings.Add(new Binding("Descriptor"));
            multiBinding.Bindings.Add(new Binding("ElementType"));

            // SetBinding replaces any earlier binding on Visibility, so rebuilding never stacks
            // bindings.
            _colorRectangle.SetBinding(UIElement.VisibilityProperty, multiBinding);
        }
    }
}
