using System;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;

using JaldeMex.Automation.SoMachineBasic.Business.Attributes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
	/// <summary>
	/// Convert an Enum item to its localizable string version
	/// </summary>
	[ValueConversion ( typeof (object), typeof (string) )]
	public class EnumItemToLocalizableStringConverter : IValueConverter
	{
		#region Convert
		/// <summary>
		/// Convert an enum item into its localizable string version
		/// </summary>
		public object Convert ( object value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value != null )
			{
				System.Reflection.FieldInfo field = value.GetType ().GetField ( value.ToString () );
				if ( field != null )
				{
					var descriptionAttributes = (LocalizableDescriptionAttribute[]) field.GetCustomAttributes ( typeof ( LocalizableDescriptionAttribute ), false );
					return descriptionAttributes.Length > 0 && !string.IsNullOrEmpty ( descriptionAttributes[ 0 ].Description )
								? descriptionAttributes[ 0 ].Description
								: value.ToString ();
				}
			}

			return string.Empty;
		}
		#endregion

		#region ConvertBack
		/// <summary>
		/// Conversion back to the Enum item is not supported
		/// </summary>
		public object ConvertBack ( object value, Type targetType, object parameter, CultureInfo culture )
		{
			throw new NotSupportedException ();
		}
		#endregion
	}
}
