/*
 * Converts template type enum values, singly or as arrays, into localized display strings for WPF
 * bindings, and maps those strings back to enum values. Convert and ConvertBack each hold the same
 * pairing of enum members to LocalizationResources entries. A member added or remapped in one must
 * be mirrored in the other, or the round trip breaks.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using Enum = JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class DisplayTemplateTypeEnumConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Null and unsupported input both give an empty string, so a binding never receives null
        /// from this direction.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // An array is converted element by element into a string array of the same length and
            // order. For example, [Menu, Monitor] becomes the localized Menu text followed by the
            // localized Monitor text.
            if ((value is Enum.TemplateType[]))
            {
                Enum.TemplateType[] values = value as Enum.TemplateType[];
                string[] result = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    result[i] = GetStringAccordingToValue(values[i]);
                }
                return result;
            }

            if (value is Enum.TemplateType)
            {
                Enum.TemplateType tt = ((Enum.TemplateType)value);
                return GetStringAccordingToValue(tt);
            }


            return string.Empty;
        }

        /// <summary>
        /// Only the listed members are localized. Any other member falls to its enum name, which
        /// ConvertBack can map back only if that name happens to equal one of the resource strings
        /// it compares against.
        /// </summary>
        private static string GetStringAccordingToValue(Enum.TemplateType tt)
        {
            switch (tt)
            {
                case Enum.TemplateType.EmptyPage:
                    return LocalizationResources.TemplateTypeEmptyPage;
                case Enum.TemplateType.EmptyTemplate:
                    return LocalizationResources.TemplateTypeEmptyTemplate;
                case Enum.TemplateType.Menu:
                    return LocalizationResources.TemplateTypeMenu;
                case Enum.TemplateType.Monitor:
                    return LocalizationResources.TemplateTypeMonitor;
                case Enum.TemplateType.ControlTable:
                    return LocalizationResources.TemplateTypeCtrlTable;
                case Enum.TemplateType.BarGraph:
                    return LocalizationResources.TemplateTypeBarGraph;
                case Enum.TemplateType.Vumeter:
                    return LocalizationResources.TemplateTypeVuMeter;
                case Enum.TemplateType.DoubleBarGraph:
                    return LocalizationResources.TemplateTypeDoubleBarGraph;
                case Enum.TemplateType.DoubleControlTable:
                    // DoubleControlTable is paired with the TemplateTypeControlTableMono resource,
                    // and ConvertBack uses the same pairing.
                    return LocalizationResources.TemplateTypeControlTableMono;
                default:
                    return tt.ToString();
            }
        }

        /// <summary>
        /// Null gives null, and a value that is already a TemplateType is returned unchanged.
        /// Anything else is compared through its ToString text against each resource string in
        /// turn, using the culture-aware string.CompareTo, and the first match wins. If two
        /// resources held identical text, the earlier check would always be the one returned.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is Enum.TemplateType)
            {
                return value;
            }

            string valueString = value.ToString();

            if (valueString.CompareTo(LocalizationResources.TemplateTypeEmptyPage) == 0)
            {
                return Enum.TemplateType.EmptyPage;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeEmptyTemplate) == 0)
            {
                return Enum.TemplateType.EmptyTemplate;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeMenu) == 0)
            {
                return Enum.TemplateType.Menu;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeMonitor) == 0)
            {
                return Enum.TemplateType.Monitor;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeCtrlTable) == 0)
            {
                return Enum.TemplateType.ControlTable;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeBarGraph) == 0)
            {
                return Enum.TemplateType.BarGraph;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeVuMeter) == 0)
            {
                return Enum.TemplateType.Vumeter;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeDoubleBarGraph) == 0)
            {
                return Enum.TemplateType.DoubleBarGraph;
            }
            if (valueString.CompareTo(LocalizationResources.TemplateTypeControlTableMono) == 0)
            {
                return Enum.TemplateType.DoubleControlTable;
            }

            // Text matching no resource gives null, not a default member.
            return null;
        }
        #endregion
    }
}
