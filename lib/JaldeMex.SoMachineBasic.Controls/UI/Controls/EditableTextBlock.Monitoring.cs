using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// The color of the text, which the monitoring sets (a value read, forced, or out of date).
    /// </summary>
    public partial class EditableTextBlock
    {
        /// <summary>Identifies the <see cref="TextColor"/> property.</summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(EditableTextBlock),
            new PropertyMetadata(Brushes.Black, OnTextColorChanged));

        /// <summary>
        /// Gets or sets the brush of the text, shown and edited.
        /// </summary>
        public Brush TextColor
        {
            get { return (Brush)this.GetValue(TextColorProperty); }
            set { this.SetValue(TextColorProperty, value); }
        }

        private static void OnTextColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (EditableTextBlock)d;
            control._textBlock.Foreground = (Brush)e.NewValue;
            control._textBox.Foreground = (Brush)e.NewValue;
        }
    }
}
