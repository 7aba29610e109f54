using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.TextField
{
    /// <summary>
    /// A display text entry: a text box whose changes are raised with the field as sender, or, when the
    /// page uses user labels, a label key that the size rule leaves as typed.
    /// </summary>
    public class TextField : UserControl
    {
        private readonly TextBox _textBox = new TextBox();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TextField()
        {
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
            get { return this._textBox.Text; }
            set { this._textBox.Text = value; }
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
