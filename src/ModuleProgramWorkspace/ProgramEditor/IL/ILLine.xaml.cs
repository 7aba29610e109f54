/*
 * Renders one instruction line as a row of coloured text blocks, rebuilt each time SourceIL
 * changes. ParseIL splits the line on '!' and colours each piece as an operator, an immediate
 * value or an operand. A line without '!' becomes one block, coloured as an operator only when it
 * matches InstructionConstants.SingleOperators. Each change also raises the bubbling NewSourceIl
 * event, and SourceILWithoutSeparators returns the line with its '!' markers removed for editing.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.Linq;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Media;
   using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

   /// <summary>
   /// Interaction logic for ILLineDisplay.xaml
   /// </summary>
   public partial class ILLineDisplay
   {
      #region Static visual resources

      /// <summary>
      /// Static brushes shared by all instances and set once in the static constructor. Operands
      /// and plain lines are both drawn in black.
      /// </summary>
      private static Brush OperatorBrush { get; set; }

      private static Brush ImmediateBrush { get; set; }

      private static Brush OperandBrush { get; set; }

      private static Brush DefaultBrush { get; set; }

      #endregion

      #region Events

      public static readonly RoutedEvent NewSourceIlEvent = EventManager.RegisterRoutedEvent("NewSourceIl", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ILLineDisplay));

      /// <summary>
      /// Use in order to notify when the source IL changes
      /// </summary>
      public event RoutedEventHandler NewSourceIl
      {
         add
         {
            AddHandler(NewSourceIlEvent, value);
         }

         remove
         {
            RemoveHandler(NewSourceIlEvent, value);
         }
      }

      #endregion

      #region Dependency properties

      /// <summary>
      /// The default is null, so the callback also runs when a binding first supplies a value.
      /// </summary>
      public static readonly DependencyProperty SourceILProperty = DependencyProperty.Register("SourceIL", typeof(string), typeof(ILLineDisplay), new UIPropertyMetadata(null, (s, e) =>
      {
         ((ILLineDisplay)s).UpdateBlocks();
      }));

      /// <summary>
      /// Full IL string of the line; a change rebuilds the blocks and raises the NewSourceIl event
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

      public string SourceILWithoutSeparators
      {
         get
         {
            // Separators are removed from the converted instruction before the ConvertedChars are
            // put back. No space is added in place of a removed '!'.
            var src = Utils.ConvertTwoCharsIntoGuid(SourceIL, false);
            var source = src.Instruction.Replace("!", string.Empty);
            return Utils.ConvertBackTwoCharsIntoGuid(src.ConvertedChars, source);
         }
      }

      #endregion

      /// <summary>
      /// Static constructor initializing the brushes
      /// </summary>
      static ILLineDisplay()
      {
         OperatorBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#0033FF");
         ImmediateBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF8000");
         OperandBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
         DefaultBrush = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
      }

      /// <summary>
      /// Default constructor
      /// </summary>
      public ILLineDisplay()
      {
         InitializeComponent();
      }


      /// <summary>
      /// Update the Blocks of the UserControl
      /// </summary>
      private void UpdateBlocks()
      {
         // Raised before the blocks are rebuilt. SourceIL already holds the new value, so a
         // handler such as EditableILLine's reads the new line.
         RaiseEvent(new RoutedEventArgs(NewSourceIlEvent));
         LayoutPanel.Children.Clear();
         var blocks = ParseIL(SourceIL);

         foreach (var block in blocks)
         {
            LayoutPanel.Children.Add(new TextBlock() { Text = block.Item1, Foreground = block.Item2 });
         }
      }

      private List<Tuple<string, Brush>> ParseIL(string il)
      {
         // The '!' split and the tests below run on the converted string, and
         // ConvertBackTwoCharsIntoGuid restores each piece before it is shown.
         var src = Utils.ConvertTwoCharsIntoGuid(il, false);
         var source = src.Instruction.Trim();
         var result = new List<Tuple<string, Brush>>();
         if (source.Contains('!'))
         {
            // Empty entries are dropped, e.g. "A!B!!C" gives A, B and C. Each piece keeps its own
            // spaces for display, and only the operator test trims them.
            var inline = source.Split(new[] { '!' }, StringSplitOptions.RemoveEmptyEntries);
            var inlineDecoded = Utils.ConvertBackTwoCharsIntoGuid(src.ConvertedChars, inline);
            foreach (var s in inlineDecoded)
            {
               // Operators are checked first, trimmed and upper-cased with the invariant culture,
               // so " ld " is looked up as "LD".
               if (InstructionConstants.ValidOperators.Contains(s.Trim().ToUpper(CultureInfo.InvariantCulture)))
               {
                  result.Add(Tuple.Create(s, OperatorBrush));
               }
               else if (Utils.IsNumeric(s, NumberStyles.Float) || Utils.IsBool(s) || Utils.IsHexadecimal(s) || Utils.IsTwoChars(s))
               {
                  // Numbers, booleans, hexadecimal values and Utils.IsTwoChars matches get the
                  // immediate colour; anything else is drawn as an operand.
                  result.Add(Tuple.Create(s, ImmediateBrush));
               }
               else
               {
                  result.Add(Tuple.Create(s, OperandBrush));
               }
            }
         }
         else
         {
            // Without a separator the whole trimmed line is one block, checked upper-cased against
            // SingleOperators instead of ValidOperators.
            if (InstructionConstants.SingleOperators.Contains(source.ToUpper(CultureInfo.InvariantCulture)))
            {
               result.Add(Tuple.Create(Utils.ConvertBackTwoCharsIntoGuid(src.ConvertedChars, source), OperatorBrush));
            }
            else
            {
               result.Add(Tuple.Create(Utils.ConvertBackTwoCharsIntoGuid(src.ConvertedChars, source), DefaultBrush));
            }
         }

         return result;
      }
   }
}
