/*
 * Turns a LanguageType value into its localized display name for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class LanguageLocalizationConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is LanguageType)
            {
                var language = (LanguageType) value;
                // Each of the four handled members returns a resource string. Any other member, or
                // a value that is not a LanguageType (including null), falls through to
                // string.Empty.
                switch (language)
                {
                    case LanguageType.LD:
                        return Resources.LocalizationResources.LadderLanguage;
                    case LanguageType.IL:
                        return Resources.LocalizationResources.IlLanguage;
                    case LanguageType.FBD:
                        return Resources.LocalizationResources.GrafcetLanguage;
                    case LanguageType.ST:
                        return Resources.LocalizationResources.StructuredTextLanguage;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Bindings using this converter must be one-way, because converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
