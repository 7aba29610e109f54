using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The view of the properties panel for the presenter's current view type, made by <see cref="DisplayViewSelector"/>:
    /// the general parameters, a page's properties, the items of a scroll panel, an event, the display's messages,
    /// the user labels or the texts of one language; nothing for the other types.
    /// </summary>
    public class DisplayViewTypeToViewConverter : IValueConverter
    {
        public static readonly DisplayViewTypeToViewConverter Instance = new DisplayViewTypeToViewConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DisplayViewType))
            {
                return null;
            }

            switch ((DisplayViewType)value)
            {
                case DisplayViewType.DisplayViewGenerParam:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.MultiPageProperties);
                case DisplayViewType.DisplayViewPage:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.PageProperties);
                case DisplayViewType.DisplayViewScrollPanel:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.ItemProperties);
                case DisplayViewType.DisplayViewEvent:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.OnlyOneEventProperties);
                case DisplayViewType.DisplayViewApplication:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.ErrorProperties);
                case DisplayViewType.DisplayViewUserLabelsList:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.MainUserLabels);
                case DisplayViewType.DisplayViewUserLabelsCSV:
                    return DisplayViewSelector.Instance.GetView(DisplayViewType.SpecificUserLabels);
                case DisplayViewType.None:
                case DisplayViewType.DisplayViewNothing:
                    return null;
                default:
                    return DisplayViewSelector.Instance.GetView((DisplayViewType)value);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
