/*
 * Decides visibility from two bound values: the selected program tree item type in values[0] and
 * its language value in values[1]. The element is Visible only when the type is in the
 * ProgramTreeItemType array passed as ConverterParameter and the language is null, empty or "%".
 * Every other case collapses it, including a count other than two.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class SelectedProgramVisibilityConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Count() != 2)
            {
                return Visibility.Collapsed;
            }

            // The parameter must be a ProgramTreeItemType array or null; any other type makes this
            // cast throw. A null parameter leads to Collapsed below.
            var parameters = (ProgramTreeItemType[])parameter;

            ProgramTreeItemType selectedProgramType;
            // If values[0] is not a boxed ProgramTreeItemType, the cast throws and the element is
            // collapsed.
            try
            {
                selectedProgramType = (ProgramTreeItemType)values[0];
            }
            catch (Exception)
            {
                return Visibility.Collapsed;
            }
            var selectedProgramLanguageType = values[1];

            if (parameters != null && parameters.Any(programTreeItemType => programTreeItemType == selectedProgramType))
            {
                // For example, a listed type with language "%" or null returns Visible, while a
                // listed type with any other language text returns Collapsed.
                if (selectedProgramLanguageType == null || string.IsNullOrEmpty(selectedProgramLanguageType.ToString()) || selectedProgramLanguageType.ToString().Equals("%"))
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
