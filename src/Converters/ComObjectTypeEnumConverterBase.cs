/*
 * Maps FBComObjTypeParameterEnums values to localized labels and back, with each derived converter
 * supplying the resource-key prefix. A key is the prefix followed by the enum's StringEnum string
 * value, so the same enum can have a separate label set for each prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
	public abstract class ComObjectTypeEnumConverterBase : IValueConverter
	{
		#region Properties

		protected abstract string ResourcePrefix { get; }
		#endregion Properties
		#region Methods

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null && value is FBComObjTypeParameterEnums)
			{
				var stringValue = StringEnum.GetStringValue((FBComObjTypeParameterEnums)value);
				// GetString looks the key up in the current UI culture; a missing key gives null.
				return LocalizationResources.ResourceManager.GetString(ResourcePrefix + stringValue);
			}

			// An array input yields a string array for list-style bindings. Any other input,
			// including null, yields an empty string.
			if (value != null && value is FBComObjTypeParameterEnums[])
			{
				FBComObjTypeParameterEnums[] fbComObjTypeParameterEnums = (FBComObjTypeParameterEnums[])value;
				List<string> enumLabels = new List<string>();
				for (int i = 0; i < fbComObjTypeParameterEnums.Length; i++)
				{
					string stringValue = StringEnum.GetStringValue(fbComObjTypeParameterEnums[i]);
					enumLabels.Add(LocalizationResources.ResourceManager.GetString(ResourcePrefix + stringValue));
				}
				
				// keep only the entries that have a localized label
				return enumLabels.Where(item => !string.IsNullOrEmpty(item)).ToArray();
			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var key = value as string;

			ResourceManager resourceManager = LocalizationResources.ResourceManager;

			// Searches only the current UI culture's resources and ignores the culture argument.
			// Returns the enum for the first resource whose text equals the value, parsed from its
			// key after the prefix is removed, and null when no text matches.
			ResourceSet resources = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);

			System.Collections.IDictionaryEnumerator enumerator = resources.GetEnumerator();

			// Permit to get the key when giving the value
			while (enumerator.MoveNext())
			{
				var val = (string)enumerator.Value;
				if (val == key)
				{
					return StringEnum.Parse(typeof(FBComObjTypeParameterEnums), ((string)enumerator.Key).Replace(ResourcePrefix, string.Empty));
				}
			}

			return null;
		}

		#endregion Methods
	}
}
