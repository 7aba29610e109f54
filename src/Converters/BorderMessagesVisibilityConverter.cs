/*
 * Shows a border when a message, a comment or a selection applies to the bound item, taking these
 * three flags in that order from a multi-binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    #region BorderMessagesVisibilityConverter
    public class BorderMessagesVisibilityConverter : IMultiValueConverter
    {
        #region Methods
        /// <summary>
        /// values must hold at least three entries, or the indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // allow some methods initialization to not fully initilialized objects
            if (values[0] is bool && values[1] is bool && values[2] is bool)
            {
                bool isMessage = (bool)values[0];
                bool isComment = (bool)values[1];
                bool isSelected = (bool)values[2];

                if (isMessage || isComment || isSelected)
                {
                    return Visibility.Visible;
                }
            }

            // Reached when all three flags are false, or when any of them is not yet a bool.
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion Methods
    }
    #endregion BorderMessagesVisibilityConverter
}
