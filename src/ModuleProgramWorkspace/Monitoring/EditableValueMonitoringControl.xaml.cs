/*
 * Shows one monitored value in whichever of seven editors is visible: decimal, hexadecimal,
 * binary, ASCII, enumeration combo box, numeric boolean or string boolean. Changing
 * EnumerationValues or ValueName, or a visibility change reaching
 * HandlerEditableCtrlIsVisibleChanged, rebuilds the binding. A rebuild clears the Text binding on
 * all seven editors, then binds only the first visible one in that fixed order, through a
 * converter suited to its format. The converters are created once per control and reused on every
 * rebuild. TextColor is copied to every editor whenever it changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// Interaction logic for EditableValueMonitoringControl.xaml
    /// </summary>
    public partial class EditableValueMonitoringControl
    {
        /// <summary>
        /// Gives the element type for the enumeration editor and decides whether that editor gets
        /// bound at all. Its items come from the data context, not from this property.
        /// </summary>
        public static readonly DependencyProperty EnumerationValuesProperty =
                                                 DependencyProperty.Register("EnumerationValues",
                                                                             typeof(ObservableCollection<Enum>),
                                                                             typeof(EditableValueMonitoringControl),
                                                                             new UIPropertyMetadata(OnEnumerationValuesChanged));

        public ObservableCollection<Enum> EnumerationValues
        {
            get { return (ObservableCollection<Enum>)GetValue(EnumerationValuesProperty); }
            set { SetValue(EnumerationValuesProperty, value); }
        }

        private static void OnEnumerationValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableCtrl = d as EditableValueMonitoringControl;
            if (editableCtrl != null)
            {
                editableCtrl.UpdateEditableControlsBinding();
            }
        }

        /// <summary>
        /// Property path on the data context that the editors read and write. When it is empty, the
        /// bindings use the data context itself and become one-way.
        /// </summary>
        public static readonly DependencyProperty ValueNameProperty =
                                                 DependencyProperty.Register("ValueName",
                                                                             typeof(string),
                                                                             typeof(EditableValueMonitoringControl),
                                                                             new UIPropertyMetadata(string.Empty, OnValueNameChanged));


        public string ValueName
        {
            get { return (string)GetValue(ValueNameProperty); }
            set { SetValue(ValueNameProperty, value); }
        }

        private static void OnValueNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            var editableCtrl = d as EditableValueMonitoringControl;
            if (editableCtrl != null)
            {
                editableCtrl.UpdateEditableControlsBinding();
            }
        }

        /// <summary>
        /// Defaults to black. The callback copies each change to all seven editors, including the
        /// hidden ones, so switching format keeps the same color.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
                                                 DependencyProperty.Register("TextColor",
                                                                             typeof(Brush),
                                                                             typeof(EditableValueMonitoringControl),
                                                                             new UIPropertyMetadata(new SolidColorBrush(Colors.Black), OnColorChanged));

        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableCtrl = d as EditableValueMonitoringControl;
            if (editableCtrl != null)
            {
                editableCtrl.decimalTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.hexaTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.binaryTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.asciiTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.stringBoolTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.numericBoolTbk.TextColor = editableCtrl.TextColor;
                editableCtrl.enumerationCmb.TextColor = editableCtrl.TextColor;
            }
        }

        /// <summary>
        /// One instance of each converter lives with the control and is shared by every binding it
        /// builds.
        /// </summary>
        private readonly DecimalToAsciiConverter _decimalToAsciiConverter = new DecimalToAsciiConverter();
        private readonly AnalogIoValueToBaseNumberConverter _analogIoValueToBaseNumberConverter = new AnalogIoValueToBaseNumberConverter();
        private readonly BooleanToNumericMultiConverter _booleanToNumericMultiConverter = new BooleanToNumericMultiConverter();
        private readonly BooleanToStringMultiConverter _booleanToStringMultiConverter = new BooleanToStringMultiConverter();
        private readonly ComaToDotConverter _comaToDotConverter = new ComaToDotConverter();
        private readonly EnumToStringValueConverterForMonitoring _enumToStringValueConverter = new EnumToStringValueConverterForMonitoring();
        public EditableValueMonitoringControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebinding here means the format the user switches to gets a live binding, and the editor
        /// that was just hidden loses its binding.
        /// </summary>
        private void HandlerEditableCtrlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateEditableControlsBinding();
        }
        private void UpdateEditableControlsBinding()
        {
            // All bindings are cleared first, so an editor that has just been hidden does not keep
            // pushing values to the source alongside the newly visible one.
            ClearEditableControlsBinding();
            SetEditableControlsBinding();
        }

        private void ClearEditableControlsBinding()
        {
            BindingOperations.ClearBinding(decimalTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(hexaTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(binaryTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(asciiTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(stringBoolTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(numericBoolTbk, Controls.EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(enumerationCmb, Controls.EditableComboBox.TextProperty);
        }

        /// <summary>
        /// Only the first visible editor in this chain is bound. If two were visible, the later one
        /// would stay unbound. If none is visible, nothing is bound.
        /// </summary>
        private void SetEditableControlsBinding()
        {
            if (decimalTbk.Visibility == Visibility.Visible)
            {
                // A binding with an empty path targets the data context itself, and WPF rejects
                // two-way binding without a path. That is why every branch falls back to OneWay
                // when ValueName is empty. ValidatesOnExceptions turns an exception raised while
                // writing the typed text back into a validation error on the editor.
                var binding = new Binding(ValueName)
                {
                    Converter = _comaToDotConverter,
                    ValidatesOnExceptions = true,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                decimalTbk.SetBinding(Controls.EditableTextBlock.TextProperty, binding);
            }
            else if (hexaTbk.Visibility == Visibility.Visible)
            {
                // Uses the same base-number converter as the binary editor, told apart only by the
                // parameter: 16 here, 2 below.
                var binding = new Binding(ValueName)
                {
                    Converter = _analogIoValueToBaseNumberConverter,
                    ConverterParameter = 16,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                hexaTbk.SetBinding(Controls.EditableTextBlock.TextProperty, binding);
            }
            else if (binaryTbk.Visibility == Visibility.Visible)
            {
                var binding = new Binding(ValueName)
                {
                    Converter = _analogIoValueToBaseNumberConverter,
                    ConverterParameter = 2,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                binaryTbk.SetBinding(Controls.EditableTextBlock.TextProperty, binding);
            }
            else if (asciiTbk.Visibility == Visibility.Visible)
            {
                var binding = new Binding(ValueName)
                {
                    Converter = _decimalToAsciiConverter,
                    ConverterParameter = 8,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                asciiTbk.SetBinding(Controls.EditableTextBlock.TextProperty, binding);
            }
            else if (enumerationCmb.Visibility == Visibility.Visible)
            {
                // With no enumeration values the combo box is left unbound, because the converter
                // needs a sample value's type.
                if (EnumerationValues != null && EnumerationValues.Count > 0)
                {
                    // This path resolves against the combo box's data context, so the list shown
                    // comes from the data item's EnumerationValues property. The converter
                    // receives the runtime type of the first value in this control's own
                    // collection.
                    var bindingCollection = new Binding("EnumerationValues")
                    {
                        Converter = _enumToStringValueConverter,
                        ConverterParameter = EnumerationValues[0].GetType()
                    };
                    enumerationCmb.SetBinding(Controls.EditableComboBox.EnumerationValuesProperty, bindingCollection);

                    // The current value goes through the same converter and type as the list, so
                    // the text matches one of the listed entries.
                    var bindingComboBox = new Binding(ValueName)
                    {
                        Converter = _enumToStringValueConverter,
                        ConverterParameter = EnumerationValues[0].GetType(),
                        Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay
                    };
                    enumerationCmb.SetBinding(Controls.EditableComboBox.TextProperty, bindingComboBox);
                }
            }
            else if (numericBoolTbk.Visibility == Visibility.Visible)
            {
                // The boolean editors combine two sources: the value at ValueName and the data
                // item's Expression. Both go to the converter together. Only the value binding is
                // given a mode, and it writes back when ValueName is set.
                var multyBindition = new MultiBinding()
                {
                    Converter = _booleanToNumericMultiConverter,
                    ValidatesOnExceptions = true,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                var valueBinding = new Binding(ValueName) { Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay };
                multyBindition.Bindings.Add(valueBinding);
                multyBindition.Bindings.Add(new Binding("Expression"));
                numericBoolTbk.SetBinding(Controls.EditableTextBlock.TextProperty, multyBindition);
            }
            else if (stringBoolTbk.Visibility == Visibility.Visible)
            {
                var multyBindition = new MultiBinding()
                {
                    Converter = _booleanToStringMultiConverter,
                    Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay,
                };
                var valueBinding = new Binding(ValueName) { Mode = string.IsNullOrEmpty(ValueName) ? BindingMode.OneWay : BindingMode.TwoWay };
                multyBindition.Bindings.Add(valueBinding);
                multyBindition.Bindings.Add(new Binding("Expression"));
                stringBoolTbk.SetBinding(Controls.EditableTextBlock.TextProperty, multyBindition);
            }
        }
    }
}
