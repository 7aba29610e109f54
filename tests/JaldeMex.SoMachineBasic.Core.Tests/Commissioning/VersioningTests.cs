/*
 * Checks several mappings against the table from FakePlc.Levels(). These are how versions map to
 * catalog versions and management levels, which downloads and uploads a controller allows, and
 * which firmware file in a folder is offered.
 */
using System;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Commissioning
{
    public class VersioningTests
    {
        [Fact]
        public void CompatibleCatalogVersionIsTheHighestNotAboveTheGivenOne()
        {
            var levels = FakePlc.Levels();
            Assert.Equal(new Version(1, 4), levels.GetCatalogCompatibleVersion(new Version(1, 5, 2, 3)));
            // 0.9 is below the lowest key, 1.0.
            Assert.False(levels.CheckCatalogCompatibility(new Version(0, 9)));
            Assert.Equal(new Version(1, 6), levels.GetCatalogVersionMax());
        }

        [Fact]
        public void FirmwareGivesTheLevelThatDownloadsMayUse()
        {
            var versioning = new VersioningController(FakePlc.Levels());
            versioning.Update(new FakePlc { FirmwareVersion = "1.5.0.0" });

            Assert.Equal(ManagementLevel.Level4, versioning.LevelMaxPlc);
            Assert.True(versioning.CanDownload(ManagementLevel.Level4));
            Assert.False(versioning.CanDownload(ManagementLevel.Level06_Or_More));
        }

        [Fact]
        public void ApplicationAboveTheSoftwareCannotBeUploaded()
        {
            var versioning = new VersioningController(FakePlc.Levels());
            // ProPlusOEM is none of the three levels in the table.
            versioning.Update(new FakePlc { Application = new JaldeMex.Automation.SoMachineBasic.Business.Services.PlcApplication { ManagementLevel = ManagementLevel.ProPlusOEM } });

            Assert.False(versioning.CanUpload());
        }

        [Fact]
        public void NewestFirmwareFileNewerThanTheControllerIsProposed()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // The files are written out of version order, so the choice cannot follow creation
            // order.
            File.WriteAllText(Path.Combine(folder, "Controller_V1.3.0.0.mfw"), "x");
            File.WriteAllText(Path.Combine(folder, "Controller_V1.6.1.0.mfw"), "x");
            File.WriteAllText(Path.Combine(folder, "Controller_V1.5.0.0.mfw"), "x");
            // FirmwareFolder is static, so it is set before the controller is built and stays set
            // for later tests.
            VersioningController.FirmwareFolder = folder;
            var versioning = new VersioningController(FakePlc.Levels());

            versioning.Update(new FakePlc { FirmwareVersion = "1.4.0.0" });
            Assert.EndsWith("Controller_V1.6.1.0.mfw", versioning.GetMaxVersionFirmwarePath());

            versioning.Update(new FakePlc { FirmwareVersion = "1.7.0.0" });
            Assert.Equal(string.Empty, versioning.GetMaxVersionFirmwarePath());
        }
    }
}
