using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A text shown as a text block and chosen, on a double click, among the values of its enumeration;
    /// the value chosen becomes the text, Escape or closing the list without a choice keeps it.
    /// </summary>
    public class EditableComboBox : ContentControl
    {
        /// <summary>Identifies the <see cref="Text"/> property.</summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableComboBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>Identifies the <see cref="EnumerationValues"/> property.</summary>
        public static readonly DependencyProperty EnumerationValuesProperty = DependencyProperty.Register("EnumerationValues", typeof(IEnumerable), typeof(EditableComboBox));

        /// <summary>Identifies the <see cref="TextColor"/> property.</summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(EditableComboBox),
            new PropertyMetadata(Brushes.Black));

        private readonly TextBlock _textBlock = new TextBlock();
        private readonly ComboBox _comboBox = new ComboBox();

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableComboBox"/> class.
        /// </summary>
        public EditableComboBox()
        {
            this._textBlock.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this });
            this._textBlock.SetBinding(TextBlock.ForegroundProperty, new Binding("TextColor") { Source = this });
            this._comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("EnumerationValues") { Source = this });
            this._comboBox.SelectionChanged += this.OnValueChosen;
            this._comboBox.DropDownClosed += (s, e) => this.EndEdit();
            this._comboBox.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    this.EndEdit();
                }
            };
            this.Content = this._textBlock;
            this.MouseDoubleClick += (s, e) => this.BeginEdit();
        }

        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>Gets or sets the texts the text is chosen among.</summary>
        public IEnumerable EnumerationValues
        {
            get { return (IEnumerable)this.GetValue(EnumerationValuesProperty); }
            set { this.SetValue(EnumerationValuesProperty, value); }
        }

        /// <summary>Gets or sets the color of the text.</summary>
        public Brush TextColor
        {
            get { return (Brush)this.GetValue(TextColorProperty); }
            set { this.SetValue(TextColorProperty, value); }
        }

        /// <summary>Gets a value indicating whether the text is being chosen.</summary>
        public bool IsEditing
        {
            get { return this.Content == this._comboBox; }
        }

        private void BeginEdit()
        {
            if (this.IsEditing || this.EnumerationValues == null)
            {
                return;
            }

            this._comboBox.SelectedItem = this.Text;
            this.Content = this._comboBox;
            this._comboBox.Focus();
            this._comboBox.IsDropDownOpen = true;
        }

        private void OnValueChosen(object sender, SelectionChangedEventArgs e)
        {
            if (this.IsEditing && this._comboBox.SelectedItem != null)
            {
                this.Text = this._comboBox.SelectedItem.ToString();
                this.EndEdit();
            }
        }

        private void EndEdit()
        {
            this.Content = this._textBlock;
        }
    }
}
