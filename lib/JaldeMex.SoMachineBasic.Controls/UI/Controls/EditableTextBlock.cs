using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A text shown as a text block and edited in place in a text box: a double click, F2 (when no
    /// <see cref="Controller"/> decides) or <see cref="EditionMode"/> set to true starts the edition; Enter or the loss of the focus keeps
    /// the text typed, Escape drops it.
    /// </summary>
    public partial class EditableTextBlock : ContentControl
    {
        /// <summary>Identifies the <see cref="Text"/> property.</summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>Identifies the <see cref="EditionMode"/> property.</summary>
        public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register("EditionMode", typeof(bool), typeof(EditableTextBlock),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditionModeChanged));

        /// <summary>Identifies the <see cref="Controller"/> property.</summary>
        public static readonly DependencyProperty ControllerProperty = DependencyProperty.Register("Controller", typeof(object), typeof(EditableTextBlock),
            new FrameworkPropertyMetadata(null, OnControllerChanged));

        private readonly TextBlock _textBlock = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBox _textBox = new TextBox();
        private bool _cancelled;

        public EditableTextBlock()
        {
            this.Focusable = true;
            this._textBlock.SetBinding(TextBlock.TextProperty, new Binding("Text") { Source = this });
            this._textBox.KeyDown += this.OnTextBoxKeyDown;
            this._textBox.LostKeyboardFocus += (s, e) => this.EditionMode = false;
            this.Content = this._textBlock;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the text is being edited.
        /// </summary>
        public bool EditionMode
        {
            get { return (bool)this.GetValue(EditionModeProperty); }
            set { this.SetValue(EditionModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the object whose name is edited: its <c>RenamingMode</c> starts and ends the edition.
        /// </summary>
        public object Controller
        {
            get { return this.GetValue(ControllerProperty); }
            set { this.SetValue(ControllerProperty, value); }
        }

        /// <summary>
        /// Occurs when the text of the edition box changes (the sender is the edition box).
        /// </summary>
        public event TextChangedEventHandler TextChanged
        {
            add { this._textBox.TextChanged += value; }
            remove { this._textBox.TextChanged -= value; }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (this.IsEnabled && !this.EditionMode && this.Controller == null)
            {
                this.EditionMode = true;
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.F2 && this.IsEnabled && !this.EditionMode && this.Controller == null)
            {
                this.EditionMode = true;
                e.Handled = true;
            }
        }

        private static void OnControllerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (EditableTextBlock)d;
            if (e.NewValue == null)
            {
                BindingOperations.ClearBinding(control, EditionModeProperty);
                return;
            }

            control.SetBinding(EditionModeProperty, new Binding("RenamingMode") { Source = e.NewValue, Mode = BindingMode.TwoWay });
        }

        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (EditableTextBlock)d;
            if ((bool)e.NewValue)
            {
                control._cancelled = false;
                control._textBox.Text = control.Text;
                control.Content = control._textBox;
                control.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(() =>
                {
                    control._textBox.Focus();
                    control._textBox.SelectAll();
                }));
            }
            else
            {
                if (!control._cancelled && control._textBox.Text != control.Text)
                {
                    control.Text = control._textBox.Text;
                }

                control.Content = control._textBlock;
            }
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                this._cancelled = e.Key == Key.Escape;
                this.EditionMode = false;
                this.Focus();
                e.Handled = true;
            }
        }
    }
}
