/*
 * Maps a SearchOptions flag set to one checkbox state per flag, and back again. Convert reports
 * whether the flag given as the parameter is set, and it remembers the whole set in _options.
 * ConvertBack then rebuilds the full set from a single bool.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.Converters
{
    public class SearchOptionsToBoolean : IValueConverter
    {
        private SearchOptions _options;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SearchOptions && parameter != null)
            {
                _options = (SearchOptions)value;
                var searchOption = (SearchOptions)parameter;
                // Example: a value of A|B with parameter B gives (A|B)&B == B, so the result is
                // true.
                return (_options & searchOption) == searchOption;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && parameter != null)
            {
                var isEnabled = (bool)value;
                var parameterSearchOption = (SearchOptions)parameter;
                // True ORs the flag into the remembered set; false XORs it, which clears the flag
                // when Convert last saw it set.
                _options = isEnabled ? _options | parameterSearchOption : _options ^ parameterSearchOption;
            }
            return _options;
        }
    }
}
