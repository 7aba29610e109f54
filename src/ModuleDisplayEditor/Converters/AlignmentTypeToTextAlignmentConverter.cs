/*
 * Maps a display AlignmentType to a WPF TextAlignment through one static method that holds no
 * state.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.Converters
{
    /// <summary>
    /// AlignmentType to TextAlignment Converter
    /// </summary>
    public class AlignmentTypeToTextAlignmentConverter
    {
        /// <summary>
        /// From AlignmentType to TextAlignment
        /// </summary>
        /// <param name="typeAlignment">AlignmentType</param>
        /// <returns>a instance of TextAlignment</returns>
        public static TextAlignment GetTextAlignment(AlignmentType typeAlignment)
        {
            switch (typeAlignment)
            {
                // Center maps straight to Center.
                case AlignmentType.Center:
                    return TextAlignment.Center;
                case AlignmentType.Left:
                    return TextAlignment.Left;
                case AlignmentType.Right:
                    return TextAlignment.Right;
                // Any value without its own case falls back to Left.
                default:
                    return TextAlignment.Left;
            }

        }
    }
}
