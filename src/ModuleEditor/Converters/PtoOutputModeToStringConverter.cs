/*
 * Turns PtoOutputMode values, singly or as arrays, into localized display strings, and maps a
 * displayed string back to its enum value. Each mode's StringEnum string value serves as its
 * resource key in LocalizationResources.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public class PtoOutputModeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is PtoOutputMode)
            {
                string resxKey = StringEnum.GetStringValue((PtoOutputMode)value);
                return LocalizationResources.ResourceManager.GetString(resxKey);
            }
            else if (value != null && value is PtoOutputMode[])
            {
                var outputModes = value as PtoOutputMode[];
                // The result keeps the input order, so index i labels outputModes[i]; a key with
                // no resource leaves null at that index.
                string[] returnStrings = new string[outputModes.Length];
                for (int i = 0; i < outputModes.Length; i++)
                {
                    string resxKey = StringEnum.GetStringValue(outputModes[i]);
                    returnStrings[i] = LocalizationResources.ResourceManager.GetString(resxKey);
                }

                return returnStrings;
            }

            // Null and values of any other type give an empty string.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // for inverse binding (not supported by horizontal combo box) 
            string strValue = value as string;
            ResourceManager resourceManager = LocalizationResources.ResourceManager;
            // The resource set for the current UI culture is loaded, falling back to parent
            // cultures, and scanned for the first entry whose text equals the shown string; that
            // entry's key is parsed back through StringEnum.
            ResourceSet resourceSet = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            IDictionaryEnumerator enumerator = resourceSet.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ((string)enumerator.Value == strValue)
                {
                    return StringEnum.Parse(typeof(PtoOutputMode), enumerator.Key as string);
                }
            }

            // Null is returned when no resource text matches the value.
            return null;
        }
    }
}
