/*
 * Multi-value converter that paints a device's border green (ARGB 255,135,210,0) when it is the
 * selected device and transparent otherwise. The binding slots are: the selected index, the device
 * view model, and the module line's collection of ModuleDeviceViewModel. Devices outside a module
 * line compare against the converter parameter, or against -1 for a CPU device. Devices in a line
 * compare by their position in the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters {
  /// <summary>
  /// Converts the selected device index into the border brush of a device
  /// </summary>
  public class SelectedIndexToBorderBrushConverter : IMultiValueConverter {
    /// <summary>
    /// Positions of each bound value in the values array.
    /// </summary>
    const int SelectedIndexInDevice = 0;
    const int DeviceItem = 1;
    const int ModuleLineItem = 2;

    #region IMultiValueConverter Members
    public object Convert(Object[] values, Type targetType, object parameter, CultureInfo culture) {
      bool highlight = false;

      //set only if all values are provided
      if (values.Length > 2 && !Equals(values[SelectedIndexInDevice], DependencyProperty.UnsetValue)) {
        // The selected index must arrive as a boxed int, or this cast throws.
        int selectedIndex = (int)values[SelectedIndexInDevice];
        var devicevm = values[DeviceItem] as HardwareDeviceViewModel<DeviceObject>;
        var moduleDevices = values[ModuleLineItem] as ObservableCollection<ModuleDeviceViewModel>;
        // A non-int parameter counts as position 0.
        int indexInLine = parameter is int ? (int)parameter : 0;

        // With no module collection, a CPU device is highlighted only when the index is -1. Any
        // other device is highlighted when the index equals the parameter; for example, parameter
        // 2 with selected index 2 highlights it.
        if (moduleDevices == null) {
          //for cpu devices
          var cpuDevice = values[DeviceItem] as CpuDeviceViewModel;
          if (cpuDevice != null) {
            highlight = selectedIndex == -1; // CPU mode
          } else {
            highlight = selectedIndex == indexInLine;
          }
        } else {
          // A device missing from the collection gives -1 from IndexOf, so it is highlighted when
          // the selected index is -1.
          highlight = moduleDevices.IndexOf(devicevm as ModuleDeviceViewModel) == selectedIndex;
        }
      }

      return new SolidColorBrush(highlight ? Color.FromArgb(255, 135, 210, 0) : Colors.Transparent);
    }

    /// <summary>
    /// One-way only; converting back always throws.
    /// </summary>
    public Object[] ConvertBack(Object value, Type[] targetTypes, object parameter, CultureInfo culture) {
      throw new NotSupportedException();
    }
    #endregion
  }
}
