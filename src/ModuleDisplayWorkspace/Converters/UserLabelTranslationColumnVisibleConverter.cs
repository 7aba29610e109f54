/*
 * Tells a translation column whether to show. The column is visible when the bound array of user
 * label languages contains the language code given as the converter parameter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
    /// <summary>
    /// Converts a collection of UserLabelLanguageViewModel to a boolean if
    /// a UserLabelLanguageCode is given as parameter.
    /// </summary>
    public class UserLabelTranslationColumnVisibleConverter : IValueConverter
    {

        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only an array of UserLabelLanguageViewModel is accepted. A list or any other
            // collection yields false, as does a missing parameter or one that is not a language
            // code.
            var languages = value as UserLabelLanguageViewModel[];
            if (languages == null)
            {
                return false;
            }

            if (!(parameter is UserLabelLanguageCode))
            {
                return false;
            }

            var languageCode = (UserLabelLanguageCode) parameter;
            return languages.Any(item => item.Code == languageCode) ;
        }

        /// <summary>
        /// A visibility flag cannot be mapped back to languages, so every back-conversion fails
        /// with an exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
        #endregion
    }
}
