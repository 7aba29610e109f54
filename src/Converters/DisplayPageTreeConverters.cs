using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

// The converters and the trigger value that the page tree (DisplayPageTreeView.xaml) and the display
// editor's host (ModuleDisplay.xaml.cs) name.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// A trigger value that equals any value whose name is one of <see cref="Values"/>.
    /// </summary>
    public class ApplicationOwnerTypeValues
    {
        private readonly List<string> _values = new List<string>();

        /// <summary>Gets the names matched.</summary>
        public List<string> Values
        {
            get { return this._values; }
        }

        public override bool Equals(object obj)
        {
            return obj != null && this._values.Contains(obj.ToString());
        }

        public override int GetHashCode()
        {
            return this._values.Count;
        }
    }

    /// <summary>
    /// True shows the element, false collapses it.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }

    /// <summary>
    /// Shows an element of a tree item of the data points (a type whose name starts with "DataPoint").
    /// </summary>
    public class DataPointTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString().StartsWith("DataPoint", StringComparison.Ordinal) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// A number to the memory type of that value, and back.
    /// </summary>
    public class NumberToMappingTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int && Enum.IsDefined(typeof(MemoryTypeEnum), value) ? Enum.ToObject(typeof(MemoryTypeEnum), value) : Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is MemoryTypeEnum ? (object)(int)(MemoryTypeEnum)value : Binding.DoNothing;
        }
    }

    /// <summary>
    /// True for a memory type made of several objects (bitmap, structure, array).
    /// </summary>
    public class MappingTypeToObjectStructureConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is MemoryTypeEnum && new[] { MemoryTypeEnum.Bitmap, MemoryTypeEnum.Struct, MemoryTypeEnum.Array }.Contains((MemoryTypeEnum)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// A count of linked items as the "(n)" beside a tree item; nothing when there is none.
    /// </summary>
    public class PageLinktLabelConverter : IValueConverter
    {
        public static readonly PageLinktLabelConverter Instance = new PageLinktLabelConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int && (int)value > 0 ? "(" + value + ")" : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// A linked page to its name (a page's own name, else the text of the value).
    /// </summary>
    public class LinkedPageNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var page = value as DisplayPage;
            return page != null ? page.PageName : (value == null ? string.Empty : value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>The name of the page a dialog item is linked to.</summary>
    public class DialogPageNameConverter : LinkedPageNameConverter
    {
        public static readonly DialogPageNameConverter Instance = new DialogPageNameConverter();
    }

    /// <summary>The name of the one-variable page an item is linked to.</summary>
    public class MonoPageNameConverter : LinkedPageNameConverter
    {
        public static readonly MonoPageNameConverter Instance = new MonoPageNameConverter();
    }

    /// <summary>The name of the several-variable page an item is linked to.</summary>
    public class MultiPageNameConverter : LinkedPageNameConverter
    {
        public static readonly MultiPageNameConverter Instance = new MultiPageNameConverter();
    }

    /// <summary>
    /// Enables the display views when a display (a modem reference of the serial line) is named, or when one of
    /// the other values (a connection state) is true.
    /// </summary>
    public class ModemNameOrIsConnectedToBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Any(v => (v is string && !string.IsNullOrEmpty((string)v)) || (v is bool && (bool)v));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Hides an element (the "no display" notice) when a display is named on the serial line, shows it otherwise.
    /// </summary>
    public class ModemNameToHiddenVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Shows an element when the project's management level reaches the level given as parameter.
    /// </summary>
    public class MinimumManagementLevelToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ManagementLevel && parameter is ManagementLevel && (ManagementLevel)value >= (ManagementLevel)parameter
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
