/*
 * Turns a templated WPF control into a label that swaps between a read-only text block and a text
 * box. OnApplyTemplate looks up the named template parts and attaches the mouse, key and focus
 * handlers. Those handlers only set EditionMode, and that property's change callback does the
 * actual swap and copies text between Text and the box. The parts are fields, so the template must
 * be applied before CanEdit or EditionMode change at runtime.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    public class GrafcetPropertyEditor : Control
    {
        #region field
        /// <summary>
        /// Hint block, which gets its own double-click handler so that a label with no text can
        /// still be opened for editing.
        /// </summary>
        private TextBlock _hintTbk;
        private TextBlock _tbk;
        private TextBox _tbx;
        #endregion

        #region text
        public static readonly DependencyProperty TextProperty =
          DependencyProperty.Register(
          "Text",
          typeof(String),
          typeof(GrafcetPropertyEditor),
          new UIPropertyMetadata(String.Empty)
        );

        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty HintTextProperty =
          DependencyProperty.Register(
          "HintText",
          typeof(String),
          typeof(GrafcetPropertyEditor),
          new UIPropertyMetadata(String.Empty)
        );

        public String HintText
        {
            get { return (String)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }
        #endregion

        #region can edit
        public static readonly DependencyProperty CanEditProperty =
          DependencyProperty.Register(
          "CanEdit",
          typeof(Boolean),
          typeof(GrafcetPropertyEditor),
          new UIPropertyMetadata(false, OnCanEditChanged)
        );

        public Boolean CanEdit
        {
            get { return (Boolean)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }

        /// <summary>
        /// Turning CanEdit off while the box is open forces EditionMode to false, which saves the
        /// typed text. Turning it on never opens the box by itself.
        /// </summary>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as GrafcetPropertyEditor;
            if (editor != null)
            {
                if (!editor.CanEdit)
                    editor.EditionMode = false;
            }
        }
        #endregion

        #region edition mode
        public static readonly DependencyProperty EditionModeProperty =
          DependencyProperty.Register(
          "EditionMode",
          typeof(Boolean),
          typeof(GrafcetPropertyEditor),
          new UIPropertyMetadata(false, OnEditionModeChanged)
        );

        public Boolean EditionMode
        {
            get { return (Boolean)GetValue(EditionModeProperty); }
            set { SetValue(EditionModeProperty, value); }
        }

        /// <summary>
        /// WPF raises this only when the value actually changes. Setting true while CanEdit is
        /// false stores true without swapping the parts.
        /// </summary>
        private static void OnEditionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = d as GrafcetPropertyEditor;
            if (editor != null)
            {
                if (!editor.EditionMode)
                    editor.ExitEditionMode();
                else
                {
                    if (editor.CanEdit)
                        editor.EnterEditionMode();
                }
            }
        }
        #endregion

        #region max lines
        /// <summary>
        /// Defaults to a single line.
        /// </summary>
        public static readonly DependencyProperty MaxLinesProperty =
          DependencyProperty.Register(
          "MaxLines",
          typeof(Int32),
          typeof(GrafcetPropertyEditor),
          new PropertyMetadata(1)
        );

        public Int32 MaxLines
        {
            get { return (Int32)GetValue(MaxLinesProperty); }
            set { SetValue(MaxLinesProperty, value); }
        }
        #endregion

        #region max length
        /// <summary>
        /// Defaults to Int32.MaxValue, so with no value set any length is accepted.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
          DependencyProperty.Register(
          "MaxLength",
          typeof(Int32),
          typeof(GrafcetPropertyEditor),
          new PropertyMetadata(Int32.MaxValue)
        );

        public Int32 MaxLength
        {
            get { return (Int32)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }
        #endregion

        #region valid
        public static readonly DependencyProperty IsValidProperty =
          DependencyProperty.Register(
          "IsValid",
          typeof(Boolean),
          typeof(GrafcetPropertyEditor),
          new UIPropertyMetadata(true)
        );

        public Boolean IsValid
        {
            get { return (Boolean)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        #endregion

        #region numeric
        public static readonly DependencyProperty IsNumericProperty =
          DependencyProperty.Register(
          "IsNumeric",
          typeof(Boolean),
          typeof(GrafcetPropertyEditor),
          new PropertyMetadata(false)
        );

        public Boolean IsNumeric
        {
            get { return (Boolean)GetValue(IsNumericProperty); }
            set { SetValue(IsNumericProperty, value); }
        }
        #endregion

        #region text alignment
        /// <summary>
        /// Uses HorizontalAlignment rather than TextAlignment and defaults to Stretch.
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register(
            "TextAlignment",
            typeof(HorizontalAlignment),
            typeof(GrafcetPropertyEditor),
            new UIPropertyMetadata(HorizontalAlignment.Stretch)
          );

        public HorizontalAlignment TextAlignment
        {
            get { return (HorizontalAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }
        #endregion

        /// <summary>
        /// Points the default style key at this type, so the control gets its template from the
        /// style keyed by GrafcetPropertyEditor.
        /// </summary>
        static GrafcetPropertyEditor()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(GrafcetPropertyEditor),
            new FrameworkPropertyMetadata(typeof(GrafcetPropertyEditor)));
        }

        #region overrided method
        /// <summary>
        /// The template must contain a TextBlock named hintTbk, a TextBlock named tbk and a TextBox
        /// named tbx. The casts give null for a part that is missing or of another type.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _hintTbk = Template.FindName("hintTbk", this) as TextBlock;
            _tbk = Template.FindName("tbk", this) as TextBlock;
            _tbx = Template.FindName("tbx", this) as TextBox;

            SubscribeToEvent();
        }

        private void SubscribeToEvent()
        {
            _hintTbk.MouseLeftButtonDown += (s, e) =>
            {
                // ClickCount of 2 picks out the second press of a double-click. Marking it handled
                // stops the bubbling event from also reaching the enclosing elements.
                if (CanEdit && e.ClickCount == 2)
                {
                    EditionMode = true;
                    e.Handled = true;
                }
            };

            _tbk.MouseLeftButtonDown += (s, e) =>
            {
                if (CanEdit && e.ClickCount == 2)
                {
                    EditionMode = true;
                    e.Handled = true;
                }
            };

            // PreviewKeyDown tunnels, so it runs before the TextBox's own key handling. Return and
            // Escape both close the box the same way, and both keep the typed text.
            _tbx.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.Escape)
                    EditionMode = false;
            };

            // Covers clicking or tabbing away. After Return this fires again once focus moves to
            // the parent, but EditionMode is already false, so the callback does not run twice.
            _tbx.LostFocus += (s, e) =>
            {
                EditionMode = false;
            };
        }

        /// <summary>
        /// Shows tbk again, copies the box text into Text, then moves focus to the enclosing
        /// GrafcetEditor. Focus moves last, so the text is already saved when the box raises
        /// LostFocus.
        /// </summary>
        private void ExitEditionMode()
        {
            _tbk.Visibility = Visibility.Visible;
            _tbx.Visibility = Visibility.Collapsed;

            Text = _tbx.Text;

            // When no GrafcetEditor ancestor is found, focus is left where it is.
            var parent = TreeHelper.FindVisualAncestor<GrafcetEditor>(this);
            if (parent != null)
                parent.Focus();
        }

        /// <summary>
        /// Hides tbk, shows tbx and fills the box from Text. The hint block's visibility is not
        /// changed here.
        /// </summary>
        private void EnterEditionMode()
        {
            _tbk.Visibility = Visibility.Collapsed;
            _tbx.Visibility = Visibility.Visible;

            // Focus is given before the text is set, and selection comes last.
            _tbx.Focus();

            _tbx.Text = Text;

            // Selecting everything makes the first keystroke replace the label. For example, with
            // Text "S1", typing "S2" leaves "S2" rather than "S1S2". An empty Text leaves just a
            // caret in an empty box.
            if (!String.IsNullOrEmpty(Text))
                _tbx.SelectAll();
        }
        #endregion
    }
}
