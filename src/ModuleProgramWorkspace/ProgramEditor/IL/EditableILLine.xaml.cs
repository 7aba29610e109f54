/*
 * Edits one instruction line. A coloured ILLineDisplay shows the line until a left click or
 * EditionMode swaps it for a plain text box holding the line without its '!' separators. Losing
 * focus or pressing Escape writes the box text back to SourceIL, and the display then parses it
 * again. Copy, cut and paste in the box are intercepted by command handlers that use the selection
 * and caret recorded on each selection change. A paste containing a line feed ends editing and
 * sets InsertAbove or InsertBellow instead of inserting text.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;
   using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;

   /// <summary>
   /// Interaction logic for EditableILLine.xaml
   /// </summary>
   public partial class EditableILLine
   {
      #region Attributes

      /// <summary>
      /// These flags let the visible switch run once per enter or exit. The switch itself happens
      /// in the call that arrives through the EditionMode change callback.
      /// </summary>
      private bool _isAlreadyEntered;
      private bool _isAlreadyExited;
      /// <summary>
      /// Caret index captured at the last selection change. Cut and paste work from this value, not
      /// from the box's current caret.
      /// </summary>
      private int _cursorPosition;

      #endregion

      #region Dependency properties

      public static readonly DependencyProperty SourceILProperty = DependencyProperty.Register("SourceIL", typeof(string), typeof(EditableILLine), new UIPropertyMetadata(string.Empty, OnSourceILChanged));

      /// <summary>
      /// IL source of the line
      /// </summary>
      public string SourceIL
      {
         get
         {
            return (string)GetValue(SourceILProperty);
         }

         set
         {
            SetValue(SourceILProperty, value);
         }
      }

      private static void OnSourceILChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
      }

      public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register("EditionMode", typeof(bool), typeof(EditableILLine), new UIPropertyMetadata(false, OnEditionModePropertyChanged));

      /// <summary>
      /// Tell wether the IL line is currently being changed
      /// </summary>
      public bool EditionMode
      {
         get
         {
            return (bool)GetValue(EditionModeProperty);
         }

         set
         {
            SetValue(EditionModeProperty, value);
         }
      }

      private static void OnEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var uc = d as EditableILLine;
         if (uc != null)
         {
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

      /// <summary>
      /// Copy of the text box selection, refreshed on each selection change and used to size the
      /// removal in cut and paste.
      /// </summary>
      public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register("SelectedText", typeof(string), typeof(EditableILLine), new UIPropertyMetadata(string.Empty));

      /// <summary>
      /// Tells if a text is selected
      /// </summary>
      public string SelectedText
      {
         get
         {
            return (string)GetValue(SelectedTextProperty);
         }

         set
         {
            SetValue(SelectedTextProperty, value);
         }
      }

      /// <summary>
      /// Set to true by a multi-line paste with the caret at the start of the line. InsertBellow
      /// does the same for a caret at the end of the line.
      /// </summary>
      public static readonly DependencyProperty InsertAboveProperty = DependencyProperty.Register("InsertAbove", typeof(bool), typeof(EditableILLine), new UIPropertyMetadata(false));

      /// <summary>
      /// Tells if a paste must be done above
      /// </summary>
      public bool InsertAbove
      {
         get
         {
            return (bool)GetValue(InsertAboveProperty);
         }

         set
         {
            SetValue(InsertAboveProperty, value);
         }
      }

      public static readonly DependencyProperty InsertBellowProperty = DependencyProperty.Register("InsertBellow", typeof(bool), typeof(EditableILLine), new UIPropertyMetadata(false));

      /// <summary>
      /// Tells if a paste must be done bellow
      /// </summary>
      public bool InsertBellow
      {
         get
         {
            return (bool)GetValue(InsertBellowProperty);
         }

         set
         {
            SetValue(InsertBellowProperty, value);
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public EditableILLine()
      {
         InitializeComponent();
         MouseLeftButtonDown += (s, e) =>
         {
            EnterEditionMode();
         };

         tbx.LostFocus += (s, e) =>
         {
            ExitEditionMode(true);
         };

         tbx.SelectionChanged += new RoutedEventHandler(OnTbxSelectionChanged);

         tbx.KeyDown += (s, e) =>
         {
            if (e.Key == Key.Escape)
            {
               ExitEditionMode(true);
            }
         };

         // Keeps the hidden box in step with the display whenever SourceIL changes outside
         // editing.
         readOnlyDisplay.NewSourceIl += new RoutedEventHandler(ReadOnlyDisplayOnNewSourceIl);

         CommandManager.AddPreviewExecutedHandler(tbx, OnTextBoxPreviewExecuted);
         CommandManager.AddCanExecuteHandler(tbx, OnTextBoxCanExecute);

         _isAlreadyEntered = false;
         _isAlreadyExited = false;
         _cursorPosition = 0;
      }

      private void ExitEditionMode(bool commitValue)
      {
         // While EditionMode is still true, this call only clears it. The change callback then
         // calls back in with a commit, finds EditionMode false, and takes the else branch that
         // does the switch.
         if (EditionMode)
         {
            EditionMode = false;
         }
         else if (!_isAlreadyExited)
         {
            _isAlreadyExited = true;
            _isAlreadyEntered = false;
            readOnlyDisplay.Visibility = Visibility.Visible;
            tbx.Visibility = Visibility.Collapsed;
            // If text was selected, this raises SelectionChanged, which empties SelectedText.
            tbx.SelectionLength = 0;
            if (commitValue)
            {
               // The committed string has no '!' separators, because the box was filled from
               // SourceILWithoutSeparators.
               SourceIL = tbx.Text;
            }
         }
      }

      private void EnterEditionMode()
      {
         // This follows the same two-step path as ExitEditionMode: the first call only sets
         // EditionMode, and the nested call from the callback shows the box.
         if (!EditionMode)
         {
            EditionMode = true;
         }
         else if (!_isAlreadyEntered)
         {
            _isAlreadyEntered = true;
            _isAlreadyExited = false;
            readOnlyDisplay.Visibility = Visibility.Collapsed;
            tbx.Visibility = Visibility.Visible;
            tbx.Text = editableIL.readOnlyDisplay.SourceILWithoutSeparators;
            // The caret goes to the end, e.g. index 8 for an eight-character line, so typing
            // appends.
            tbx.CaretIndex = tbx.Text.Length;

            // Focus is queued at Input priority, after pending layout, so the box made visible
            // above can take keyboard focus.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
            {
               tbx.Focus();
               Keyboard.Focus(tbx);
            }));
         }
      }

      #endregion

      #region Event handlers

      private void ReadOnlyDisplayOnNewSourceIl(object sender, RoutedEventArgs routedEventArgs)
      {
         var il = sender as ILLineDisplay;
         if (il != null && !EditionMode)
         {
            tbx.Text = il.SourceILWithoutSeparators;
         }
      }

      private void OnTbxSelectionChanged(object sender, RoutedEventArgs routedEventArgs)
      {
         var textBox = sender as TextBox;
         if (textBox != null)
         {
            SelectedText = textBox.SelectedText;
            // CaretIndex is recorded together with the selection. Cut and paste remove
            // SelectedText.Length characters starting at this index.
            _cursorPosition = textBox.CaretIndex;
         }
      }

      /// <summary>
      /// These commands are handled here only while editing. A command not marked handled goes on
      /// to the text box's own handling.
      /// </summary>
      private void OnTextBoxPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
      {
         if (EditionMode)
         {
            if (e.Command == ApplicationCommands.Copy)
            {
               // With nothing selected, copy is left unhandled.
               if (!string.IsNullOrEmpty(SelectedText))
               {
                  ClipboardHelper<System.Text.StringBuilder>.SetTextFromClipboard(SelectedText);
                  e.Handled = true;
               }
            }
            else if (e.Command == ApplicationCommands.Cut)
            {
               if (!string.IsNullOrEmpty(SelectedText))
               {
                  ClipboardHelper<System.Text.StringBuilder>.SetTextFromClipboard(SelectedText);
                  var cursorPosition = _cursorPosition;
                  // E.g. "LD %I0.1" with caret 3 and a three-character selection becomes "LD .1",
                  // and the caret stays at 3.
                  tbx.Text = tbx.Text.Remove(cursorPosition, SelectedText.Length);
                  tbx.CaretIndex = cursorPosition;
                  e.Handled = true;
               }
            }
            else if (e.Command == ApplicationCommands.Paste
                     && Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
               var textToPaste = ClipboardHelper<System.Text.StringBuilder>.GetTextFromClipboard();
               if (!string.IsNullOrEmpty(textToPaste))
               {
                  // Only clipboard text without a line feed is spliced into the line; text with a
                  // line feed is not inserted by this control.
                  if (!textToPaste.Contains("\n"))
                  {
                     var cursorPosition = _cursorPosition;
                     var srcText = tbx.Text;
                     if (!string.IsNullOrEmpty(SelectedText))
                     {
                        srcText = srcText.Remove(cursorPosition, SelectedText.Length);
                     }

                     // E.g. "LD A" with caret 3 and no selection, pasting "XY", gives "LD XYA"
                     // with the caret at 5.
                     srcText = srcText.Insert(cursorPosition, textToPaste);
                     tbx.Text = srcText;
                     tbx.CaretIndex = cursorPosition + textToPaste.Length;
                  }
                  else
                  {
                     // The caret is read before ExitEditionMode, because clearing the selection
                     // there can fire SelectionChanged and overwrite _cursorPosition.
                     var cursorPosition = _cursorPosition;
                     ExitEditionMode(true);
                     // Only a caret at the very start or end sets a flag, compared against the box
                     // text, which the exit leaves as it was. A caret inside the line sets neither
                     // flag, but the paste is still marked handled.
                     if (cursorPosition == 0)
                     {
                        InsertAbove = true;
                     }
                     else if (cursorPosition == tbx.Text.Length)
                     {
                        InsertBellow = true;
                     }
                  }

                  e.Handled = true;
               }
            }
         }
      }

      private static void OnTextBoxCanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = false;
      }

      #endregion
   }
}
