/*
 * Converts a functional level into the reason it cannot be used with the current project's CPU,
 * for one-way binding. The value is turned into a ManagementLevel through
 * EnumToValueConverter.ConvertBack, then checked against the CPU's catalog entry: first whether
 * its catalog version lies within the CPU's supported range, then whether the configured pulse
 * train outputs reach the catalog minimum from which an HSC velocity or position source is
 * unavailable. The first failing check decides the result; None is returned when all pass or when
 * the level, device or catalog version cannot be obtained.
 */
using System;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class CpuAvailableFollowingFuntionnalLevelConverter : IValueConverter
    {

        #region Public methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            EnumToValueConverter managementLevelConverter = new EnumToValueConverter();
            object convertedValue = managementLevelConverter.ConvertBack(value, typeof(ManagementLevel), typeof(ManagementLevel), culture);
            if (convertedValue is ManagementLevel)             
            {
                // All three services are resolved from the service locator on every conversion.
                ICatalogueService servicesCatalogueService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ICatalogueService>();
                ICatalogCustomService catalogCustomService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                IManagementLevelService managementLevelService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IManagementLevelService>();
                var reference = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference;
                Device device = servicesCatalogueService.GetCatalogueItem(reference);
                if(device != null && device.CatalogVersion != null) 
                {
                    var version = managementLevelService.GetCatalogVersionFromMntLevel((ManagementLevel)convertedValue);
                    ManagementLevel cpuMinLevel = device.CatalogVersion.MinLevel;
                    ManagementLevel cpuMaxLevel = device.CatalogVersion.MaxLevel;
                    var cpuMinVersion = managementLevelService.GetCatalogVersionFromMntLevel(cpuMinLevel);
                    var cpuMaxVersion = managementLevelService.GetCatalogVersionFromMntLevel(cpuMaxLevel);
                    // Example: if the CPU's levels map to versions 2 and 4, a requested level
                    // mapping to 5 or 1 is invalid, while 2, 3 or 4 go on to the output checks.
                    if (cpuMinVersion > version || version > cpuMaxVersion)
                    {
                        return FunctionnalLevelUnavailabilityEnum.InvalidFunctionalLevel;
                    }
                    //Check if inimum required pto number to enable HSC source have been reached regarding the pto number available by CPU 
                    var ptoVelocity = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.Where(p => p.Type == PtoTypeEnum.Pto).OrderBy(p => p.GlobalIndex).LastOrDefault();
                    // ptoVelocity is the Pto output with the highest GlobalIndex; with none, this
                    // check is skipped.
                    if (ptoVelocity != null)
                    {
                        int currentMaxVelocityPto = ptoVelocity.GlobalIndex;
                        int minRequiredVelocityPto;
                        // The catalog text for this version and CPU reference is parsed as an
                        // invariant-culture integer, and text that does not parse skips the check.
                        // Example: minimum 2 with highest GlobalIndex 3 gives
                        // HSCSourceNotAvailable; highest GlobalIndex 1 passes.
                        if (Int32.TryParse(catalogCustomService.LoadValue(version, reference, DetailFields.HSCCommandPTOMinimumForSourceVelocity), NumberStyles.Integer, CultureInfo.InvariantCulture, out minRequiredVelocityPto))                       
                        {
                            if (currentMaxVelocityPto >= minRequiredVelocityPto)
                            {
                                return FunctionnalLevelUnavailabilityEnum.HSCSourceNotAvailable;
                            }
                        }
                    }
                    
                    //Check if inimum required pto number to enable HSC source have been reached regarding the pto number available by CPU
                    var ptoPosition = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PulseTrainOutputs.Where(p => p.Type == PtoTypeEnum.PtoMb).OrderBy(p => p.GlobalIndex).LastOrDefault();
                    // Same test for PtoMb outputs against the position minimum, giving the same
                    // HSCSourceNotAvailable value.
                    if (ptoPosition != null) 
                    {
                        int currentMaxPositionPto = ptoPosition.GlobalIndex;
                        int minRequiredPositionPto;
                        if (Int32.TryParse(catalogCustomService.LoadValue(version, reference, DetailFields.HSCCommandPTOMinimumForSourcePosition), NumberStyles.Integer, CultureInfo.InvariantCulture, out minRequiredPositionPto)) 
                        {
                            if (currentMaxPositionPto >= minRequiredPositionPto)
                            {
                                return FunctionnalLevelUnavailabilityEnum.HSCSourceNotAvailable;
                            }
                        }
                    }
                }
            }
            return FunctionnalLevelUnavailabilityEnum.None;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way conversion is supported; converting back throws.
            throw new NotImplementedException();
        }
        #endregion
    }
}
