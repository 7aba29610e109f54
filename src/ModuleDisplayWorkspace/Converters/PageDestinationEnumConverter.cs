using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
    
    public class PageDestinationEnumConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Converts a collection of available destinations into the array of their display names,
        /// or a destination into its display name.
        /// </summary>
        /// <param name="value">A collection of destinations or a destination.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>
        /// The array of display names, the display name of the destination,
        /// or an empty string if the destination is unknown.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ObservableCollection<Tuple<object, object>>)
            {
                var availableDestinations = value as ObservableCollection<Tuple<object, object>>;
                var possibleValues = new string[availableDestinations.Count];
                for (int i = 0; i < availableDestinations.Count; i++)
                {
                    possibleValues[i] = availableDestinations[i].Item1.ToString();
                }

                return possibleValues;
            }

           
            if ( value == null )
            {
                return string.Empty;
            }
            var result = NavigationViewModel.AvailableDestinations.FirstOrDefault(t => (string) t.Item2 == (string) value || (string) t.Item1 == (string) value);
            if (result == null)
            {
                return string.Empty;
            }
            return result.Item1.ToString();
        }

        /// <summary>
        /// Converts the display name of a destination back into the destination.
        /// </summary>
        /// <param name="value">The display name of a destination.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>
        /// The destination, or an empty string if the display name is unknown.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            var result = NavigationViewModel.AvailableDestinations.FirstOrDefault(t=>(string)t.Item1 == (string)value);
            if (result == null)
            {
                return string.Empty;
            }
            return result.Item2.ToString();
        } 
        #endregion
    }
}
