/*
 * Produces tooltip text explaining why a pulse train output cannot be set to PTO or CW/CCW mode,
 * as a one-way multi-binding converter. The bound values are the PTO index, the requested
 * PtoVsCwCcwEnum mode and, in PTO mode only, a PtoAvailability. The converter finds the matching
 * PTO mapping in the current project's CPU technical configuration through the service locator. It
 * then picks a localized message from the mode, the availability and the mapping's shared index.
 * Malformed bindings, an index with no mapping and any other case without a message all yield an
 * empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
    public class PtoVsCwCcwAvailabilityTooltipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The first two values must be an int index and a mode. A null array, fewer values or
            // the wrong types give an empty tooltip instead of an exception.
            if ((values == null) || (values.Count() < 2) || (!(values[0] is int) || !(values[1] is PtoVsCwCcwEnum)))
            {
                return string.Empty;
            }

            var ptoIndexModified = (int)values[0];
            var ptoUseMode = (PtoVsCwCcwEnum)values[1];

            // Search in HardwareConfiguration if the modified Pto is already existing 
            var selectedPtoMappingInHardwareConfiguration = ((DeviceObject)ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Cpu).TechnicalConfiguration.PtoIoMappingCollection.PtoMappings.OfType<PtoMapping>().FirstOrDefault(m => ((PulseTrainOutputMapping)m).Type == PtoTypeEnum.Pto && ((PulseTrainOutputMapping)m).Index == ptoIndexModified);
            if (selectedPtoMappingInHardwareConfiguration != null)
            {
                // SharedIndex fills the second placeholder of the PTO message about CW/CCW and the
                // only placeholder of the CW/CCW message about PTO.
                int ptoSharedIndex = ((PulseTrainOutputMapping)selectedPtoMappingInHardwareConfiguration).SharedIndex;

                if (ptoUseMode == PtoVsCwCcwEnum.Pto)
                {
                    // Only PTO mode needs the availability, and then exactly three values must be
                    // bound. Any availability other than the three cases below falls through to
                    // the empty string.
                    if((values.Count() != 3) ||(!(values[2] is PtoAvailability)))
                    {
                        return string.Empty;
                    }
                    var ptoAvailability = (PtoAvailability)values[2];
                    switch (ptoAvailability)
                    {
                        case PtoAvailability.NotConfigurableBecauseOfCwCcw:
                            return string.Format(LocalizationResources.PtoNotConfigurableBecauseOfCwCcw, ptoIndexModified, ptoSharedIndex);

                        case PtoAvailability.NotConfigurableBecauseHsc1IsFrequencyMeter:
                            return string.Format(LocalizationResources.PtoNotConfigurableBecauseHsc1IsFrequencyMeter, ptoIndexModified);

                        case PtoAvailability.NotConfigurableBecauseHsc3IsConfigured:
                            return string.Format(LocalizationResources.PtoNotConfigurableBecauseHsc3IsConfigured, ptoIndexModified);
                    }
                }
                else if (ptoUseMode == PtoVsCwCcwEnum.CwCcw)
                {
                    // When neither CW/CCW output is mapped, the modified index is reported as not
                    // supporting CW/CCW. Otherwise the message names the shared index: for index 0
                    // with SharedIndex 1, it is formatted with 1.
                    if ((selectedPtoMappingInHardwareConfiguration.CwCcwFirstOutputMapping == null) && (selectedPtoMappingInHardwareConfiguration.CwCcwSecondOutputMapping == null))
                    {
                        return string.Format(LocalizationResources.CwCcwNotSupported, ptoIndexModified);
                    }

                    return string.Format(LocalizationResources.CwCcwNotConfigurableBecauseOfPto, ptoSharedIndex);
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Binding back is not supported, so the converter works in one direction only.
            throw new NotSupportedException();
        }
    }
}
