using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    /// <summary>
    /// Convert a connection into a color.
    /// </summary>
    public class ConnectionToColorConverter : IValueConverter
    {
        /// <summary>
        /// Convert a connection enum value into a color.
        /// </summary>
        /// <param name="value">The connection value.</param>
        /// <param name="parameter">The direction value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The color depending on the connection value passed.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            int direction;

            if (parameter != null && value != null && int.TryParse(parameter.ToString(), out direction) && ((int)value & direction) != 0)
            {
                if (ProgramEditorContext.SelectedTool == ProgramElementTypes.VerticalLink ||
                    ProgramEditorContext.SelectedTool == ProgramElementTypes.MultipleLinks ||
                    ProgramEditorContext.SelectedTool == ProgramElementTypes.EraseLinks)
                {
                    // Red
                    return new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x40, 0x40));
                }

                // Green
                return new SolidColorBrush(Color.FromArgb(0xFF, 0x00, 0x9B, 0x3E));
            }

            // Black
            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Unused.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Unused.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
