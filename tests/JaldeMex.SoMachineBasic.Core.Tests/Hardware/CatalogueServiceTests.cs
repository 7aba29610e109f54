/*
 * Checks that a CatalogueService built with no arguments serves its shipped catalog: devices
 * listed by category, lookups by reference, detail values read through LoadValue, and the versions
 * that drive a ManagementLevelService.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Hardware
{
    public class CatalogueServiceTests
    {
        [Fact]
        public void TheShippedCatalogServesItsDevicesAndTheirDetailValues()
        {
            var catalogue = new CatalogueService();

            Assert.Contains(catalogue.GetCatalogueItems(), d => d.Category == DeviceCategory.Cartridge);
            Assert.Equal(2, CatalogHelper.GetSerialLineNumber(catalogue.GetCatalogueItem("CPU40E")));
            Assert.True(CatalogHelper.IsTM2(catalogue.GetCatalogueItem("TM2-DI8")));
            Assert.Equal("1024", catalogue.LoadValue(null, "CPU40E", DetailFields.NbRetainBits));
            // LoadValue gives null for a device whose entry has no such detail, not an empty
            // string or zero.
            Assert.Null(catalogue.LoadValue(null, "TM3-DI8", DetailFields.NbRetainBits));
            // An unknown reference gives null rather than throwing.
            Assert.Null(catalogue.GetCatalogueItem("UNKNOWN"));
            Assert.Equal(ManagementLevel.Level4, new ManagementLevelService(catalogue.Versions).GetManagementLevel(new Version(1, 4, 2)));
        }
    }
}
