/*
 * Tests the commissioning pages (memory management, real-time clock, firmware update, controller
 * check, download settings and modem setup) against a fake controller. xUnit builds the class anew
 * for each test: the constructor makes a fresh project current, points the shared polling service
 * at the fake controller, builds a connection controller with a fake view and selects the default
 * device, and Dispose disconnects so that no connection outlives the test. Most page controllers
 * act through that connection, so tests connect first when a page reads or writes the controller.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Commissioning
{
    public class CommissioningPagesTests : IDisposable
    {
        private readonly FakePlc _plc = new FakePlc();
        private readonly ConnectionController _connection;

        public CommissioningPagesTests()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            ConnectionPollingService.Instance.DeviceProvider = _plc;
            // The connection gets the fake controller's levels and a view that only records what
            // it shows.
            _connection = new ConnectionController(FakePlc.Levels()) { AttachedView = new FakeCommissioningView() };
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
        }

        public void Dispose()
        {
            _connection.DisconnectCommandExecute();
        }

        [Theory]
        [InlineData(0, 15, true)]
        [InlineData(4, 3, false)]
        [InlineData(0, 16, false)]
        [InlineData(-1, 2, false)]
        public void MemoryRangeMustLieInTheControllerMemory(int first, int last, bool valid)
        {
            // With 16 cells, 0 to 15 fits; a reversed range, a last index of 16 or a negative
            // first index does not.
            Assert.Equal(valid, MemoryManagementViewModel.IsRangeValid(first, last, 16));
        }

        [Fact]
        public void MemoriesSavedAreRestoredInsideTheRangesOnly()
        {
            _connection.ConnectCommandExecute();
            var memory = new MemoryManagementController(_connection);
            var vm = memory.MemoryManagementVm;
            // Both memory areas are limited to 16 cells before the ranges are reset to them.
            vm.MemoryBitMax = 16;
            vm.MemoryWordMax = 16;
            vm.ResetRanges();
            _plc.Words[3] = 1234;
            _plc.Bits[5] = true;
            vm.FolderPath = Directory.CreateTempSubdirectory().FullName;
            vm.FileName = "memories.csv";
            // Saves the controller's memories into the csv in a new temporary folder.
            memory.MemoryManagementActionCommandExecute();

            // The controller's values are cleared so the restore can be seen bringing them back.
            _plc.Words[3] = 0;
            _plc.Bits[5] = false;
            vm.SelectedAction = vm.Actions.First(a => a.Action == MemoryActionTypeEnum.Restore && a.Option == MemoryOptionTypeEnum.Memories);
            vm.SourceFile = Path.Combine(vm.FolderPath, vm.FileName);
            // The appended line holds a value that is not a number.
            File.AppendAllLines(vm.SourceFile, new[] { "%MW2;x" });
            // Word 3 now lies outside the restored word range, which starts at 4.
            vm.FirstWord = 4;
            memory.MemoryManagementActionCommandExecute();

            // Bit 5 comes back and word 3 stays cleared, so only values inside the ranges are
            // restored, and the bad line does not stop the rest.
            Assert.True(_plc.Bits[5]);
            Assert.Equal(0, _plc.Words[3]);
            Assert.Single(memory.ResultsReport, m => m.Level == DeviceMessageLevel.Error);
            Assert.Equal(4, memory.ResultsReport.Count(m => m.Level == DeviceMessageLevel.Warning));
        }

        [Fact]
        public void ManualClockIsTheDateTypedAtTheTimeTyped()
        {
            // The CPU is given an internal clock before connecting.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc = true;
            _connection.ConnectCommandExecute();
            var rtc = new RtcTimeController { IsManual = true, ManualDate = new DateTime(2030, 5, 6, 23, 0, 0), ManualTime = new DateTime(2000, 1, 1, 7, 8, 9) };

            rtc.ApplyCommandExecute();

            // Only the date part of ManualDate (2030-05-06, its 23:00 dropped) and the time part
            // of ManualTime (07:08:09, its 2000-01-01 dropped) make up the clock.
            Assert.Equal(new DateTime(2030, 5, 6, 7, 8, 9), _plc.Clock);
            Assert.Equal(_plc.Clock, rtc.PlcTime);
        }

        [Fact]
        public void FirmwareUpdateAskedBeforeTheFileIsChosenEndsWithTheVersionTheControllerReports()
        {
            // The version expected below is the one written in this file's name.
            var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Controller_V1.6.0.0.mfw");
            File.WriteAllText(file, "image");
            var firmware = new FirmwareUpdateController();

            // The order of the connection's "update now": asked first, the file chosen after.
            Assert.True(firmware.UpdateCommandCanExecute());
            firmware.FirmwareFileName = file;
            firmware.UpdateCommandExecute();

            Assert.Equal("1.6.0.0", firmware.ControllerFirmwareVersion);
        }
    
        [Fact]
        public void CheckFlagsAControllerOfAnotherReference()
        {
            var check = new CheckPlcController(_connection);
            // Before any connection the check list holds exactly one warning.
            Assert.Single(check.Checks, c => c.Level == DeviceMessageLevel.Warning);

            // The project now names CPU2 while the fake controller reports CPU1; the checks made
            // before connecting are refreshed by the connection.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference = "CPU2";
            _connection.ConnectCommandExecute();

            // The first check names the project's reference and the second, an error, names the
            // controller's.
            Assert.EndsWith(": CPU2", check.Checks[0].Message);
            Assert.Equal(DeviceMessageLevel.Error, check.Checks[1].Level);
            Assert.EndsWith(": CPU1", check.Checks[1].Message);
            Assert.Equal(DeviceMessageLevel.Information, check.Checks[2].Level);
        }

        [Fact]
        public void DownloadSettingsGiveTheProjectTheLevelChosen()
        {
            // The page starts from L1 and the user picks Level4; applying must write Level4 to the
            // project.
            var settings = new DownloadSettingsController(ManagementLevel.L1) { SelectedLevel = ManagementLevel.Level4 };

            Assert.True(settings.ApplyCommandCanExcecute());
            settings.ApplyCommandExcecute();

            Assert.Equal(ManagementLevel.Level4, SoMachineBasicContext.Instance.CurrentProject.ManagementLevel);
        }

        [Fact]
        public void ModemNeedsANameAndACommandAndIsThenSelected()
        {
            var devices = _connection.ConnectionDevicesController;
            var serialLine = new SerialLineConfigurationController(devices) { ModemName = "Site 4" };
            // A modem name alone is not enough to apply.
            Assert.False(serialLine.ApplyAllCommandCanExcecute());

            serialLine.ModemCommand = "ATD5551234";
            serialLine.ApplyAllCommandExcecute();

            // Applying selects a new modem device whose address is the typed command and adds it
            // to the listed modems.
            var modem = Assert.IsType<ModemDeviceViewModel>(devices.SelectedDevice);
            Assert.Equal("ATD5551234", modem.Address);
            Assert.Contains(modem, devices.ConnectionViewModel.DevicesViewModel.ModemDevices);
        }
    }
}
