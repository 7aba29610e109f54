using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.TextField
{
    /// <summary>
    /// A display text entry: a text box whose changes are raised with the field as sender, or, when the
    /// page uses user labels, a label key that the size rule leaves as typed.
    /// </summary>
    public class TextField : UserControl
    {
        private readonly TextBox _textBox = new TextBox();

        /// <summary>The text, bound two ways by default.</summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextField),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TextField()
        {
            this._textBox.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            this._textBox.TextChanged += (sender, e) =>
            {
                if (this.TextChanged != null)
                    this.TextChanged(this, e);
            };
            this.Content = this._textBox;
        }

        /// <summary>Occurs when the text changes.</summary>
        public event TextChangedEventHandler TextChanged;

        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>Gets or sets the caret position in the text.</summary>
        public int CaretIndex
        {
            get { return this._textBox.CaretIndex; }
            set { this._textBox.CaretIndex = value; }
        }

        /// <summary>Gets or sets whether the field holds a user label key rather than a text.</summary>
        public bool UseUserLabels { get; set; }
    }
}
