/*
 * Shows a discrete monitored value as text in a template TextBlock named realTimeValueTbk. A
 * MultiBinding passes the converter the value at the path named by ValueName together with the
 * DataContext's Descriptor. The binding is built when the template is applied and rebuilt whenever
 * ValueName changes after that.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public class CustomDiscreteValueMonitoringControl : Control
    {
        /// <summary>
        /// A single converter instance is shared by every control of this type.
        /// </summary>
        private static readonly BooleanToStringMultiConverter BooleanMultiConverter = new BooleanToStringMultiConverter();

        public String ValueName
        {
            get { return (String)GetValue(ValueNameProperty); }
            set { SetValue(ValueNameProperty, value); }
        }

        public static readonly DependencyProperty ValueNameProperty =
            DependencyProperty.Register("ValueName", typeof(String), typeof(CustomDiscreteValueMonitoringControl),
                new UIPropertyMetadata(String.Empty, OnValueNameChanged));

        /// <summary>
        /// Set in OnApplyTemplate, and it must be found there, because CreateBinding uses it
        /// without checking.
        /// </summary>
        private TextBlock _realTimeValueTbk;

        private static void OnValueNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomDiscreteValueMonitoringControl;
            if (control == null) return;

            // When the template has not been applied yet, the change is picked up by
            // OnApplyTemplate instead.
            if (control._realTimeValueTbk == null) return;

            control.CreateBinding();
        }

        static CustomDiscreteValueMonitoringControl()
        {
            
            // Ties the control to its default style and template keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomDiscreteValueMonitoringControl),
                new FrameworkPropertyMetadata(typeof(CustomDiscreteValueMonitoringControl)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _realTimeValueTbk = Template.FindName("realTimeValueTbk", this) as TextBlock;

            CreateBinding();
        }

        private void CreateBinding()
        {
            var multiBinding = new MultiBinding();
            multiBinding.Converter = BooleanMultiConverter;

            // An empty ValueName binds to the DataContext itself.
            var valueBinding = new Binding(ValueName);

            // Two-way only with a path, because a path-less two-way binding is invalid.
            if (!string.IsNullOrEmpty(ValueName))
            {
                valueBinding.Mode = BindingMode.TwoWay;
                multiBinding.Mode = BindingMode.TwoWay;
            }

            multiBinding.Bindings.Add(valueBinding);

            // The converter sees the value first and Descriptor second.
            multiBinding.Bindings.Add(new Binding("Descriptor"));

            // Replaces the text binding each time, so rebuilding leaves only the newest one.
            _realTimeValueTbk.SetBinding(TextBlock.TextProperty, multiBinding);
        }
    }
}
