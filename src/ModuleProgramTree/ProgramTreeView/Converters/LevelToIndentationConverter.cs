/*
 * Turns an integer nesting level into a left indentation of 16 units per level, for one-way
 * bindings only, so converting back throws.
 */
using System;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView.Converters
{
   public class LevelToIndentationConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // The value is unboxed directly to int, so a null or non-int source value throws; for
         // example, level 3 gives 48.
         return ((int)value * 16);
      }

      // No need to implement converting back on a one-way binding 
      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         throw new NotSupportedException("Not supported - ConvertBack should never be called in a OneWay Binding.");
      }
   }
}
