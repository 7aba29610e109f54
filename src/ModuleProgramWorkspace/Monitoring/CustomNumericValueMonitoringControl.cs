/*
 * Shows a monitored value as text in a template TextBlock named realTimeValueTbk. CreateBinding
 * picks one of four bindings. Digital values use a MultiBinding with Expression, function-block
 * enumerations use an enum-to-string converter, and other values use base-16 conversion when the
 * application context asks for hexadecimal, or else a plain binding. The binding is rebuilt when
 * the template is applied, when ValueName, IsDigital or IsFbEnumeration change, and, while the
 * control is loaded, when AreMonitoredValuesInHexadecimal changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public class CustomNumericValueMonitoringControl : Control
    {
        /// <summary>
        /// Resolved once in the constructor, so ServiceLocator.Current must be configured before
        /// any instance is created.
        /// </summary>
        private readonly ISoMachineBasicContext _context;
        /// <summary>
        /// These converter instances are static and shared by every control of this type.
        /// </summary>
        private static readonly AnalogIoValueToBaseNumberConverter AnalogIoValueToBaseNumberConverter = new AnalogIoValueToBaseNumberConverter();
        private static readonly BooleanToNumericMultiConverter BooleanToNumericMultiConverter = new BooleanToNumericMultiConverter();
        private static readonly EnumToStringValueConverterForMonitoring EnumToStringValueConverter = new EnumToStringValueConverterForMonitoring();
        public bool IsDigital
        {
            get { return (bool)GetValue(IsDigitalProperty); }
            set { SetValue(IsDigitalProperty, value); }
        }

        public static readonly DependencyProperty IsDigitalProperty =
            DependencyProperty.Register("IsDigital", typeof(bool), typeof(CustomNumericValueMonitoringControl),
                new UIPropertyMetadata(false, OnIsDigitalChanged));

        private static void OnIsDigitalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomNumericValueMonitoringControl;
            if (control == null) return;

            // Toggling this flag rebuilds nothing while ValueName is empty; a later ValueName
            // change rebuilds instead.
            if (string.IsNullOrEmpty(control.ValueName)) return;

            // Before the template is applied there is nothing to bind; OnApplyTemplate does it.
            if (control._realTimeValueTbk == null) return;

            control.CreateBinding();
        }

        public bool IsFbEnumeration
        {
            get { return (bool)GetValue(IsFbEnumerationProperty); }
            set { SetValue(IsFbEnumerationProperty, value); }
        }

        public static readonly DependencyProperty IsFbEnumerationProperty =
            DependencyProperty.Register("IsFbEnumeration", typeof(bool), typeof(CustomNumericValueMonitoringControl),
                new UIPropertyMetadata(false, OnIsFbEnumerationChanged));

        private static void OnIsFbEnumerationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomNumericValueMonitoringControl;
            if (control == null) return;

            // Same rule as for IsDigital: an empty ValueName or a missing template defers the
            // rebuild.
            if (string.IsNullOrEmpty(control.ValueName)) return;

            if (control._realTimeValueTbk == null) return;

            control.CreateBinding();
        }

        public string ValueName
        {
            get { return (string)GetValue(ValueNameProperty); }
            set { SetValue(ValueNameProperty, value); }
        }

        public static readonly DependencyProperty ValueNameProperty =
            DependencyProperty.Register("ValueName", typeof(string), typeof(CustomNumericValueMonitoringControl),
                new UIPropertyMetadata(string.Empty, OnValueNameChanged));

        private TextBlock _realTimeValueTbk;

        private static void OnValueNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as CustomNumericValueMonitoringControl;
            if (control == null) return;

            // Unlike the flag handlers, a change to ValueName rebuilds even when the new value is
            // empty.
            if (control._realTimeValueTbk == null) return;

            control.CreateBinding();
        }

        static CustomNumericValueMonitoringControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomNumericValueMonitoringControl),
                new FrameworkPropertyMetadata(typeof(CustomNumericValueMonitoringControl)));
        }

        public CustomNumericValueMonitoringControl()
        {
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            // The context is listened to only while loaded, each Loaded adding the handler and
            // each Unloaded removing it.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _context.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _context.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
        }

        private void ApplicationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the hexadecimal flag matters, and only once the template has supplied the
            // TextBlock.
            if (e.PropertyName.Equals("AreMonitoredValuesInHexadecimal") && _realTimeValueTbk != null)
            {
                BindingOperations.ClearBinding(_realTimeValueTbk, EditableTextBlock.TextProperty);
                // The rebuilt binding reads AreMonitoredValuesInHexadecimal again, so the display
                // switches between the base-16 converter and the plain binding.
                CreateBinding();
            }

        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a TextBlock with this name, because CreateBinding uses it
            // without a null check.
            _realTimeValueTbk = Template.FindName("realTimeValueTbk", this) as TextBlock;

            CreateBinding();
        }

        private void CreateBinding()
        {
            // The branches run in priority order: digital, then enumeration, then hexadecimal,
            // then plain. For example, IsDigital true with hexadecimal mode on still takes this
            // branch, so hexadecimal mode affects only the last two cases.
            if (IsDigital)
            {
                var multiBinding = new MultiBinding { Converter = BooleanToNumericMultiConverter };

                Binding valueBinding = new Binding(ValueName);

                if (!string.IsNullOrEmpty(ValueName))
                {
                    valueBinding.Mode = BindingMode.TwoWay;
                    multiBinding.Mode = BindingMode.TwoWay;
                }

                multiBinding.Bindings.Add(valueBinding);

                // The converter gets the monitored value first and the DataContext's Expression
                // second.
                multiBinding.Bindings.Add(new Binding("Expression"));

                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, multiBinding);

                return;
            }

            if (IsFbEnumeration)
            {
                // Enumeration values go through a single binding with the enum-to-string
                // converter, with no Expression or Descriptor.
                Binding enumBinding = new Binding(ValueName) { Converter = EnumToStringValueConverter };

                if (!string.IsNullOrEmpty(ValueName))
                    enumBinding.Mode = BindingMode.TwoWay;

                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, enumBinding);

                return;
            }


            if (_context.ApplicationContext.AreMonitoredValuesInHexadecimal)
            {
                // In hexadecimal mode the converter receives 16 as its parameter.
                Binding wordBinding = new Binding(ValueName)
                                          {
                                              Converter = AnalogIoValueToBaseNumberConverter,
                                              ConverterParameter = 16,
                                              Mode = !string.IsNullOrEmpty(ValueName) ? BindingMode.TwoWay : BindingMode.Default
                                          };

                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, wordBinding);

                return;
            }

            {
                // Without a converter, the TextBlock shows WPF's default string conversion of the
                // value.
                Binding valueBinding = new Binding(ValueName);

                if (!string.IsNullOrEmpty(ValueName))
                    valueBinding.Mode = BindingMode.TwoWay;

                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, valueBinding);
            }

        }
    }
}
