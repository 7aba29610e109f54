/*
 * Shows one comment either as read-only text or, while EditionMode is true, in a text box where it
 * can be changed. Of three stacked elements only one is visible: the hint when Text is empty, the
 * text block when it is not, or the text box while editing. A double-click or setting EditionMode
 * to true starts editing, and losing focus, Return or Escape end it. EditionMode and the two
 * private methods stay in step because each method sets the property and its change callback calls
 * the same methods back.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;
   using System.Windows.Media;
   using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

   /// <summary>
   /// Interaction logic for EditableCommentLine.xaml
   /// </summary>
   public partial class EditableCommentLine
   {
      #region Attributes

      /// <summary>
      /// A single switch reaches EnterEditionMode or ExitEditionMode twice, once directly and once
      /// through the EditionMode change callback, so these flags let only the first call do the
      /// work. Both start false, so the first exit runs even if editing was never entered.
      /// </summary>
      private bool _isAlreadyEntered;
      private bool _isAlreadyExited;

      #endregion

      #region Dependency properties

      public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(EditableCommentLine), new UIPropertyMetadata(string.Empty, OnTextChanged));

      /// <summary>
      /// Text of the comment
      /// </summary>
      public string Text
      {
         get
         {
            return (string) GetValue(TextProperty);
         }

         set
         {
            SetValue(TextProperty, value);
         }
      }

      /// <summary>
      /// Updates the displayed text and the hint when the text changes outside of the edition mode.
      /// </summary>
      /// <param name="d"></param>
      /// <param name="e"></param>
      private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var uc = d as EditableCommentLine;
         // Skipped while editing, so a Text change from a binding does not overwrite what is being
         // typed. Outside editing it syncs the box and swaps text block and hint: an empty or null
         // Text shows the hint.
         if (uc != null && !uc.EditionMode)
         {
            uc.tbx.Text = uc.Text;
            uc.tbk.Visibility = string.IsNullOrEmpty(uc.Text) ? Visibility.Collapsed : Visibility.Visible;
            uc.hintTbk.Visibility = string.IsNullOrEmpty(uc.Text) ? Visibility.Visible : Visibility.Collapsed;
         }
      }

      public static readonly DependencyProperty TextTooltipProperty = DependencyProperty.Register("TextTooltip", typeof(string), typeof(EditableCommentLine), new UIPropertyMetadata(string.Empty));

      /// <summary>
      /// Tooltip of the text
      /// </summary>
      public string TextTooltip
      {
         get
         {
            return (string) GetValue(TextTooltipProperty);
         }

         set
         {
            SetValue(TextTooltipProperty, value);
         }
      }

      /// <summary>
      /// The default is black with alpha 191 of 255, a partly transparent black.
      /// </summary>
      public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(EditableCommentLine), new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(191, 0, 0, 0))));

      /// <summary>
      /// Color of the text
      /// </summary>
      public Brush TextColor
      {
         get
         {
            return (Brush) GetValue(TextColorProperty);
         }

         set
         {
            SetValue(TextColorProperty, value);
         }
      }

      public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(EditableCommentLine), new UIPropertyMetadata(string.Empty));

      /// <summary>
      /// Text displayed when there is no comment
      /// </summary>
      public string HintText
      {
         get
         {
            return (string) GetValue(HintTextProperty);
         }

         set
         {
            SetValue(HintTextProperty, value);
         }
      }

      public static readonly DependencyProperty HintTextTooltipProperty = DependencyProperty.Register("HintTextTooltip", typeof(string), typeof(EditableCommentLine), new UIPropertyMetadata(string.Empty));

      /// <summary>
      /// Tooltip of the hint text
      /// </summary>
      public string HintTextTooltip
      {
         get
         {
            return (string) GetValue(HintTextTooltipProperty);
         }

         set
         {
            SetValue(HintTextTooltipProperty, value);
         }
      }

      public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register("EditionMode", typeof(bool), typeof(EditableCommentLine), new UIPropertyMetadata(false, OnEditionModePropertyChanged));

      /// <summary>
      /// Tell wether the text is currently being changed
      /// </summary>
      public bool EditionMode
      {
         get
         {
            return (bool) GetValue(EditionModeProperty);
         }

         set
         {
            SetValue(EditionModeProperty, value);
         }
      }

      private static void OnEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var uc = d as EditableCommentLine;
         if (uc != null)
         {
            // Both directions use the same private methods as the mouse and keyboard handlers, so
            // setting EditionMode from a binding behaves like a double-click or leaving the box.
            if (!uc.EditionMode)
            {
               uc.ExitEditionMode(true);
            }
            else
            {
               uc.EnterEditionMode();
            }
         }
      }

      #endregion

      #region Constructors

      public EditableCommentLine()
      {
         InitializeComponent();
         MouseDoubleClick += (s, e) =>
         {
            EnterEditionMode();
            // Marked handled so the double-click does not bubble on to handlers of the containing
            // elements.
            e.Handled = true;
         };
         // Clicking or tabbing elsewhere ends editing and keeps the typed text.
         tbx.LostFocus += (s, e) =>
         {
            ExitEditionMode(true);
         };

         tbx.KeyDown += (s, e) =>
         {
            if (e.Key == Key.Return)
            {
               ExitEditionMode(true);
            }
            else if (e.Key == Key.Escape)
            {
               ExitEditionMode(false);
            }
         };

         _isAlreadyEntered = false;
         _isAlreadyExited = false;
      }

      #endregion

      #region Private methods

      private void ExitEditionMode(bool commitValue)
      {
         if (!_isAlreadyExited)
         {
            _isAlreadyExited = true;
            _isAlreadyEntered = false;
            // Clearing EditionMode fires OnEditionModePropertyChanged, which calls this method
            // again with commitValue true; that nested call finds _isAlreadyExited set and skips,
            // so Escape keeps discarding the edit.
            if (EditionMode)
            {
               EditionMode = false;
            }
            tbk.Visibility = Visibility.Visible;
            tbx.Visibility = Visibility.Collapsed;
            hintTbk.Visibility = Visibility.Collapsed;
            if (commitValue)
            {
               // Assigning Text fires OnTextChanged. EditionMode is already false here, so that
               // callback also copies Text back into the box and sets the visibility once more.
               Text = tbx.Text;
            }

            // An empty result falls back to the hint, e.g. committing an emptied box shows
            // HintText instead of a blank line.
            if (string.IsNullOrEmpty(Text))
            {
               tbk.Visibility = Visibility.Collapsed;
               hintTbk.Visibility = Visibility.Visible;
            }
         }
      }

      private void EnterEditionMode()
      {
         // This is the same guard as in ExitEditionMode: setting EditionMode below re-enters
         // through the callback, which finds _isAlreadyEntered true and returns.
         if (!_isAlreadyEntered)
         {
            _isAlreadyEntered = true;
            _isAlreadyExited = false;
            tbk.Visibility = Visibility.Collapsed;
            hintTbk.Visibility = Visibility.Collapsed;
            tbx.Visibility = Visibility.Visible;
            // The box is refilled from Text on every entry, so it starts from the last committed
            // comment.
            tbx.Text = Text;
            if (!EditionMode)
            {
               EditionMode = true;
            }

            // Focus is queued at Input priority, which runs after pending layout and render work,
            // so the box just made visible can take keyboard focus.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
            {
               tbx.Focus();
               Keyboard.Focus(tbx);
            }));
         }
      }

      #endregion
   }
}
