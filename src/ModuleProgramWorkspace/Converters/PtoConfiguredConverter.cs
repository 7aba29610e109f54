/*
 * Produces a warning text when the current project's CPU has more pulse train outputs configured
 * than the catalog allows at the management level given as the bound value. The level becomes a
 * catalog version, which is used to read the device's maximum counts for basic PTOs and frequency
 * generators from the catalog customization service. Every configured output whose global index
 * falls outside its maximum is named in the localized message. When no level can be read, the
 * device is not in the catalog, or nothing is out of range, the result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class PtoConfiguredConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumerationConverter = new EnumToValueConverter();
            // The bound value is turned into a ManagementLevel by EnumToValueConverter; anything
            // that does not come back as that type ends in the empty result at the bottom.
            var level = enumerationConverter.ConvertBack(value, typeof(ManagementLevel), typeof(ManagementLevel), culture);
            if (level is ManagementLevel)
            {
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();
                var customizationService = ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                var levelService = ServiceLocator.Current.GetInstance<IManagementLevelService>();

                // The CPU is cast to DeviceObject to get the reference used both for the catalog
                // lookup and for reading the customized limits.
                var deviceReference = ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).Reference;
                var device = catalogService.GetCatalogueItem(deviceReference);

                // A device missing from the catalog or lacking a catalog version skips every
                // check.
                if (device != null && device.CatalogVersion != null)
                {
                    var catalogVersion = levelService.GetCatalogVersionFromMntLevel((ManagementLevel)level);
                    var errorMessage = string.Empty;

                    int ptoMaxAllowed;
                    // Any parse failure, including a missing value, leaves the limit at 0, which
                    // marks every configured basic PTO as out of range.
                    try
                    {
                        ptoMaxAllowed = int.Parse(customizationService.LoadValue(catalogVersion, deviceReference, DetailFields.maxpulsetrainoutput), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // Some device may not have a PTO count. Reset to 0
                        ptoMaxAllowed = 0;
                    }

                    List<int> ptoOutputUsed =
                        ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).PulseTrainOutputs.Where(p => p.Type == Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.BasicPto)
                                                                                                                              .Select(p => p.GlobalIndex)
                                                                                                                              .ToList();
                    // Global indices are compared zero-based against the limit: with a maximum of
                    // 2, indices 0 and 1 pass and index 2 is reported.
                    List<int> ptoNotCompatibleWithCatalog = ptoOutputUsed.Where(i => i >= ptoMaxAllowed).ToList();
                    if (ptoNotCompatibleWithCatalog.Any())
                    {
                        // Each reported index is appended with a leading space, so indices 2 and 3
                        // give " %PTO2 %PTO3".
                        errorMessage = ptoNotCompatibleWithCatalog.Aggregate(errorMessage, (current, index) => current + string.Format(" {0}", string.Format("%PTO{0}", index)));
                    }

                    int freqGenMaxAllowed;
                    try
                    {
                        freqGenMaxAllowed = int.Parse(customizationService.LoadValue(catalogVersion, deviceReference, DetailFields.maxfreqgenoutput), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // Some device may not have a frequency generator count. Reset to 0
                        freqGenMaxAllowed = 0;
                    }

                    // The list is reused for frequency generators, which are checked against their
                    // own limit; their names are appended to the same message after the PTO names.
                    ptoOutputUsed =
                        ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).PulseTrainOutputs.Where(p => p.Type == Entities.PLCObjects.IOObjects.Enums.PtoTypeEnum.FreqGen)
                                                                                                                              .Select(p => p.GlobalIndex)
                                                                                                                              .ToList();
                    ptoNotCompatibleWithCatalog = ptoOutputUsed.Where(i => i >= freqGenMaxAllowed).ToList();
                    if (ptoNotCompatibleWithCatalog.Any())
                    {
                        errorMessage = ptoNotCompatibleWithCatalog.Aggregate(errorMessage, (current, index) => current + string.Format(" {0}", string.Format("%FREQGEN{0}", index)));
                    }

                    // A non-empty list of names fills the placeholder of the localized resource;
                    // otherwise control falls through to the empty string.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        return string.Format(LocalizationResources.PulseTrainOutputMustBeUnconfigured, errorMessage);
                    }
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
