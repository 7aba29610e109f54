/*
 * Multi-value converter that returns either a runtime value or a configured value as text, chosen
 * by a boolean in the first slot.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
	public class ConfigOrRuntimeValueConverter : IMultiValueConverter
	{
		public object Convert ( object[] values,
								Type targetType,
								object parameter,
								CultureInfo culture
								)
		{
			// Needs at least three values with a bool first: index 1 is the config value, index 2
			// the runtime value, and an optional index 3 a flag. Any other input yields null.
			if ( values != null && values.Length > 2 && ( values[ 0 ] is Boolean ) )
			{
				bool isRuntimeValue = (bool)values[ 0 ];
				object value = values[ 1 ];
				object runtimeValue = values.Length >= 3 ? values[ 2 ] : null;
				bool? runTimeNotAvailable = values.Length >= 4 ? (bool?)values[ 3 ] : null;

				// True shows the runtime value. False shows the config value unless the index 3
				// flag is true, which blanks it. A null value in either branch becomes an empty
				// string.
				if ( isRuntimeValue )
				{
					if ( runtimeValue != null )
						return runtimeValue.ToString ();
					else
						return string.Empty;
				}
				else
				{
					// here it's config value that should be converted ..
					if ( runTimeNotAvailable.HasValue && runTimeNotAvailable.Value )
						return System.String.Empty;

					if ( value != null )
						return value.ToString ();
					else
						return string.Empty;
				}
			}
			return null;
		}

		public object[] ConvertBack ( object value,
									  Type[] targetTypes,
									  object parameter,
									  CultureInfo culture
									  )
		{
			throw new NotSupportedException ();
		}
	}
}
