// Stand-in for the Xceed WPF toolkit (http://schemas.xceed.com/wpf/xaml/toolkit): its time
// picker, a combo box of the times of the day every half hour, bound through Value.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A combo box of the 48 half-hour times of the day. Value is read back from the chosen or
    /// typed text on each selection change and on lost focus, with today's date; text that does not
    /// parse leaves Value unchanged.
    /// </summary>
    public class TimePicker : ComboBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(TimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TimePicker)d).Text = ((DateTime?)e.NewValue)?.ToString("HH:mm:ss")));

        public TimePicker()
        {
            this.IsEditable = true;
            this.ItemsSource = Enumerable.Range(0, 48).Select(i => TimeSpan.FromMinutes(30 * i).ToString(@"hh\:mm\:ss")).ToList();
            this.LostFocus += (s, e) => this.ReadText();
            this.SelectionChanged += (s, e) => this.ReadText();
        }

        public DateTime? Value
        {
            get { return (DateTime?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        private void ReadText()
        {
            TimeSpan time;
            var text = this.SelectedItem as string ?? this.Text;
            if (TimeSpan.TryParse(text, out time))
            {
                this.Value = DateTime.Today + time;
            }
        }
    }
}
