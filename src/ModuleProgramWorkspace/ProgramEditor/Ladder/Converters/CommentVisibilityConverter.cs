/*
 * Collapses the comment unless both bound values are booleans and both are true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    /// <summary>
    /// Manage comment visibility for Contact & Coil
    /// Contact & Coil comment will be visible if the comment management is displayed & written in ContactPouViewModel and the Comment property is set to true
    /// </summary>
    public class CommentVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other shape of input, such as null, a count other than two, or non-boolean
            // values like an unset binding value, falls through to Collapsed.
            if (values != null && values.Length == 2 && values[0] is bool && values[1] is bool)
            {
                bool isCommentManagementDisplayed = (bool) values[0];
                bool isCommentVisible = (bool) values[1];

                if (isCommentManagementDisplayed && isCommentVisible)
                    return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        /// <summary>
        /// The binding is one-way only, and writing back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
