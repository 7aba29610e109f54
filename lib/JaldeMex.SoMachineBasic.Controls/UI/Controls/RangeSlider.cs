using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A slider choosing a range: a lower and an upper value between a minimum and a maximum.
    /// </summary>
    public class RangeSlider : StackPanel
    {
        /// <summary>Identifies the <see cref="Minimum"/> property.</summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(RangeSlider), new PropertyMetadata(0d));

        /// <summary>Identifies the <see cref="Maximum"/> property.</summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(RangeSlider), new PropertyMetadata(100d));

        /// <summary>Identifies the <see cref="LowerValue"/> property.</summary>
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register("LowerValue", typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>Identifies the <see cref="UpperValue"/> property.</summary>
        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register("UpperValue", typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(100d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeSlider"/> class: a slider for each end.
        /// </summary>
        public RangeSlider()
        {
            this.Children.Add(this.MakeSlider(LowerValueProperty));
            this.Children.Add(this.MakeSlider(UpperValueProperty));
        }

        /// <summary>Gets or sets the minimum.</summary>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>Gets or sets the maximum.</summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>Gets or sets the lower value.</summary>
        public double LowerValue
        {
            get { return (double)this.GetValue(LowerValueProperty); }
            set { this.SetValue(LowerValueProperty, value); }
        }

        /// <summary>Gets or sets the upper value.</summary>
        public double UpperValue
        {
            get { return (double)this.GetValue(UpperValueProperty); }
            set { this.SetValue(UpperValueProperty, value); }
        }

        private Slider MakeSlider(DependencyProperty value)
        {
            var slider = new Slider();
            slider.SetBinding(System.Windows.Controls.Primitives.RangeBase.MinimumProperty, new System.Windows.Data.Binding("Minimum") { Source = this });
            slider.SetBinding(System.Windows.Controls.Primitives.RangeBase.MaximumProperty, new System.Windows.Data.Binding("Maximum") { Source = this });
            slider.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new System.Windows.Data.Binding(value.Name) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            return slider;
        }
    }
}
