/*
 * Tests the connection controller against a fake controller: connecting and disconnecting,
 * download, upload, run and stop, how the project's sync with the controller follows edits, online
 * changes made through the shared program workspace, firmware search, refused downloads, upload
 * passwords, a lost controller and manual address entry. Each test gets a fresh project and a
 * connection in Ethernet mode on the default device, and Dispose disconnects afterwards. Sync is
 * only rechecked by Refresh, so tests edit, call Refresh, then read IsSyncWithPlc.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Commissioning
{
    public class ConnectionTests : IDisposable
    {
        private readonly FakePlc _plc = new FakePlc();
        private readonly FakeCommissioningView _view = new FakeCommissioningView();
        private readonly ConnectionController _connection;

        public ConnectionTests()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            ConnectionPollingService.Instance.DeviceProvider = _plc;
            _connection = new ConnectionController(FakePlc.Levels()) { AttachedView = _view };
            // The mode is set before the default device is chosen, so that choice is made in
            // Ethernet mode.
            _connection.ConnectionDevicesController.ConnectionViewModel.SelectedConnectionMode = ConnectionModes.Ethernet;
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
        }

        public void Dispose()
        {
            _connection.DisconnectCommandExecute();
        }

        [Fact]
        public void ConnectThenDisconnectChangesTheConnectionState()
        {
            _connection.ConnectCommandExecute();
            Assert.True(_connection.ApplicationContext.IsConnected);
            Assert.Equal(PlcStates.Empty, _connection.PlcState);
            // A second connect is refused while connected.
            Assert.False(_connection.ConnectCommandCanExecute());

            _connection.DisconnectCommandExecute();
            Assert.False(_connection.ApplicationContext.IsConnected);
            Assert.Equal(PlcStates.NotConnected, _connection.PlcState);
        }

        [Fact]
        public void ControllerAtAnotherAddressIsNotConnected()
        {
            // A manual device at an address the fake controller does not answer on.
            _connection.ConnectionDevicesController.ManualIpAddress = "127.0.0.2";
            _connection.ConnectionDevicesController.AddManualDevice();

            _connection.ConnectCommandExecute();

            Assert.False(_connection.ApplicationContext.IsConnected);
            // The failed connection shows exactly one message on the view.
            Assert.Single(_view.Shown);
        }

        [Fact]
        public void DownloadThenRunAndStopFollowTheController()
        {
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();
            // A download leaves the controller stopped.
            Assert.Equal(PlcStates.Stop, _connection.PlcState);

            _connection.RunCommandExecute();
            Assert.Equal(PlcStates.Run, _connection.PlcState);
            // Initializing is refused while the controller runs.
            Assert.False(_connection.InitializeCommandCanExecute());

            _connection.StopCommandExecute();
            Assert.Equal(PlcStates.Stop, _connection.PlcState);
        }

        [Fact]
        public void ProjectIsInSyncWhileTheControllerHoldsItsApplication()
        {
            _connection.ConnectCommandExecute();
            // The fake controller starts empty, so a new connection is not in sync.
            Assert.False(_connection.ApplicationContext.IsSyncWithPlc);

            _connection.DownloadCommandExecute();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
            var raised = 0;
            ((System.ComponentModel.INotifyPropertyChanged)_connection.ApplicationContext).PropertyChanged += (s, e) => raised += e.PropertyName == "ConnectedAndSync" ? 1 : 0;
            _connection.Refresh();
            // Nothing changed, so Refresh raises no change.
            Assert.Equal(0, raised);

            _connection.CurrentProject.GlobalProperties.ProjectInformations.ProjectName = "Other";
            // Renaming the project is enough to break the sync, and the change is raised once.
            _connection.Refresh();
            Assert.False(_connection.ApplicationContext.IsSyncWithPlc);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ProgramIsCarriedDownAndBackAndItsEditLeavesTheSyncWhileAWatchListEditKeepsIt()
        {
            var rung = new RungEntity { IlCode = "LD %I0.0\nST %M4" };
            var pou = new FreePou { Name = "Main" };
            pou.RungEntities.Add(rung);
            _connection.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();

            var list = new WatchListEntity { Name = "WatchList1" };
            _connection.CurrentProject.SoftwareConfiguration.WatchLists.Add(list);
            // Adding an object to a watch list after the download must not break the sync.
            new WatchListViewModel(list).AddObject("%MW3");
            // The downloaded program's %M4 is known as a PLC object.
            Assert.NotNull(SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%M4", false));
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);

            rung.IlCode = "LD %I0.1";
            _connection.Refresh();
            // Editing the rung's code does break the sync.
            Assert.False(_connection.ApplicationContext.IsSyncWithPlc);

            _connection.UploadCommandExecute();
            // Upload replaces the project's POUs with the one downloaded, bringing back the first
            // code and the sync.
            var uploaded = Assert.IsType<FreePou>(Assert.Single(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous));
            Assert.Equal("LD %I0.0\nST %M4", uploaded.RungEntities.Single().IlCode);
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void UploadIntoANewProjectGivesBackTheModulesSymbolsAndPasswordDownloaded()
        {
            var project = _connection.CurrentProject;
            // Adds a module, a symbol and a protected application so the upload can be checked for
            // each of them.
            project.HardwareConfiguration.Plc.Extensions.Add(new ModuleExtensionObject { Reference = "EXT8" });
            project.SoftwareConfiguration.Symbols.Add(new SymbolEntity { Address = "%M0", Symbol = "Start" });
            project.GlobalProperties.ApplicationProtection.IsEnabled = true;
            project.GlobalProperties.ApplicationProtection.Password = "secret";
            // The device carries the application's password so connect, download and upload are
            // accepted.
            _connection.ConnectionDevicesController.SelectedDevice.UserPassword = "secret";
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();

            project.HardwareConfiguration.Plc.Extensions.Clear();
            // Removing the module after the download breaks the sync.
            _connection.Refresh();
            Assert.False(_connection.ApplicationContext.IsSyncWithPlc);

            // The upload goes into an empty project made current just before.
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            _connection.UploadCommandExecute();
            var uploaded = SoMachineBasicContext.Instance.CurrentProject;
            Assert.Equal("EXT8", Assert.Single(uploaded.HardwareConfiguration.Plc.Extensions).Reference);
            Assert.Equal("Start", Assert.Single(uploaded.SoftwareConfiguration.Symbols).Symbol);
            Assert.Equal("secret", uploaded.GlobalProperties.ApplicationProtection.Password);
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void OneDownloadAfterTheCpuIsReplacedLeavesTheProjectInSyncAndItsOutputSymbolComesBack()
        {
            // The test context is built only for what its constructor sets up.
            new Hardware.HardwareTestContext();
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            plc.Cpu = HardwareConfigurationController.CreateNewProjectCpu("CPU16R");
            // The CPU is replaced by dragging another CPU onto it, then a cartridge is placed at
            // drag position 100.
            new HardwareConfigurationController { DraggedDevice = new CpuDeviceObject { Reference = "CPU40E" } }.ReplaceCpuCommandExecute();
            new HardwareConfigurationController { DraggedDevice = new CartridgeObject { Reference = "CART-AI2" }, DragOverPosition = 100 }.PlaceCartridgeCommandExecute();
            // Output 15 is the one read back below as %Q0.15.
            plc.Cpu.DigitalOutputs[15].Symbol = "LAMP";
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();

            // After a single download the controller holds 16 output objects and the project is
            // already in sync.
            Assert.Equal(16, SoMachineBasicContext.Instance.PlcObjects.GetDerivedObjects(ProgramTreeItemType.Output).Count());
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);

            _connection.UploadCommandExecute();
            // The uploaded project carries the symbol of output %Q0.15 again.
            Assert.Equal("LAMP", SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%Q0.15", false).Symbol);
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void DisplayPagesRemovedAndAddedThenLoadedAgainInPageOrderKeepTheUploadInSync()
        {
            var display = _connection.CurrentProject.DisplayConfiguration;
            // The pages get Ids 0, 1, 2 and 0, as index modulo 3, so A and D share Id 0.
            var pages = new[] { "A", "B", "C", "D" }.Select((name, id) => new DisplayPage { PageName = name, Id = id % 3 }).ToList();
            pages.ForEach(page => page.SetModel(display));
            // A, B and C are saved, B is removed again and D, sharing A's Id, is saved last.
            pages.Take(3).ToList().ForEach(page => page.SaveToModel());
            pages[1].RemoveFromModel();
            pages[3].SaveToModel();
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();

            _connection.UploadCommandExecute();
            var uploaded = SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration;
            uploaded.ScreenDefinitionFile = new ScreenFile();
            // The uploaded pages are written into a new screen file by name and Id before sync is
            // checked.
            uploaded.Pages.ToList().ForEach(page => uploaded.ScreenDefinitionFile.Screens[page.Name] = page.Id);
            _connection.Refresh();

            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void AnOnlineChangeIsSentToTheRunningController()
        {
            // Uses the program workspace held by the program tree tests rather than building
            // another.
            var workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;
            var pou = this.DownloadAndRun("LD %I0.0\nST %Q0.0");

            workspace.GetPouController(pou).Rungs[0].SetInstructionLine(0, "LD %I0.1");
            Assert.True(workspace.SendLadderChangesCanExecute());
            workspace.SendLadderChangesExecute();
            // After sending, no rung stays marked as changed online and the controller keeps
            // running.
            Assert.Empty(workspace.OnlineChangedRungs());
            Assert.Equal(PlcStates.Run, _connection.PlcState);
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void OnlineChangesUndoneAreBackInSync()
        {
            var workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;
            // Two rungs, so that one can be edited and undone while the other is converted.
            var pou = this.DownloadAndRun("LD %I0.0\nST %Q0.0", "LD %I0.1\nST %Q0.1");
            var rungs = workspace.GetPouController(pou).Rungs;
            // Rung 0 is converted to ladder and the conversion sent, so it is part of the program
            // on the controller.
            rungs[0].Convert(LanguageType.Ladder);
            workspace.SendLadderChangesExecute();

            // Taken before the edits and read again after the undo.
            var lines = rungs[1].InstructionLines;
            // Adds a timer at row 1, column 0 of rung 0 and edits rung 1, both unsent.
            rungs[0].AddNewElement(ProgramElementTypes.Timer, new LadderCell { Row = 1, Column = 0 });
            rungs[1].SetInstructionLine(0, "LD %I0.2");
            _connection.Refresh();
            Assert.False(_connection.ApplicationContext.IsSyncWithPlc);
            workspace.UndoLadderChangesExecute();
            Assert.Empty(workspace.OnlineChangedRungs());
            // Undo brings rung 1's lines back to the text last sent.
            Assert.Equal(new[] { "LD %I0.1", "ST %Q0.1" }, lines.Select(l => l.Text));
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void OnlineChangesAreComparedWithTheProgramLastDownloaded()
        {
            var workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;
            var rung = workspace.GetPouController(this.DownloadAndRun("LD %M3\nST %M4")).Rungs[0];
            // The edit is not sent online; stopping and downloading carries it instead.
            rung.SetInstructionLine(0, "LDN %M3");
            _connection.StopCommandExecute();
            _connection.DownloadCommandExecute();
            // After that download nothing is left to send online.
            Assert.Empty(workspace.OnlineChangedRungs());

            rung.SetInstructionLine(0, "LD %M5");
            workspace.UndoLadderChangesExecute();
            // Undo goes back to the code of the second download, "LDN %M3", not to the first one.
            Assert.Equal("LDN %M3", rung.InstructionLines[0].Text);
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void AnObjectEditAppliedOnlineReachesTheRunningController()
        {
            var workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;
            // The program uses timer %TM1, so the timer list holds a second entry.
            this.DownloadAndRun("BLK %TM1");
            workspace.SelectedMappingType = ProgramTreeItemType.TimerFB;
            // Shows the timer objects in the workspace before one is edited.
            workspace.UpdateDataObjectsViewModel();
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);

            ((PresetFunctionBlockViewModel)workspace.AllDataObjectsVm[1]).Preset = 200;
            // Applying the timer page's edit while running writes the preset of timer 1 and keeps
            // the sync.
            workspace.ApplyAllCommandExecute(ProgramTreeItemType.TimerFB);

            Assert.Equal(200, _connection.CurrentProject.SoftwareConfiguration.Timers[1].Preset);
            _connection.Refresh();
            Assert.True(_connection.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void FirmwareOfferedOnceDisconnectedIsNewerThanTheControllerWas()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // The only firmware file in the folder is version 1.0.0.0.
            File.WriteAllText(Path.Combine(folder, "CTRL_V1.0.0.0.mfw"), "x");
            VersioningController.FirmwareFolder = folder;
            _connection.ConnectCommandExecute();

            // "Update now" disconnects before it looks for the file.
            _connection.DisconnectCommandExecute();

            // That file is not newer than the controller's firmware, so no path is offered.
            Assert.Equal(string.Empty, _connection.VersioningController.GetMaxVersionFirmwarePath());
        }

        [Fact]
        public void DownloadTheControllerRefusesIsReported()
        {
            // The fake controller rejects downloads.
            _plc.RefuseDownloads = true;
            _connection.ConnectCommandExecute();

            _connection.DownloadCommandExecute();

            Assert.Null(_plc.Application);
            // Nothing is stored on the controller and one message is shown.
            Assert.Single(_view.Shown);
        }

        [Fact]
        public void DownloadAboveTheFirmwareLevelIsNotSent()
        {
            // A level the fake controller's firmware does not support.
            SoMachineBasicContext.Instance.CurrentProject.ManagementLevel = ManagementLevel.Level06_Or_More;
            _connection.ConnectCommandExecute();

            _connection.DownloadCommandExecute();

            Assert.Null(_plc.Application);
            Assert.Single(_view.Shown);
        }

        [Fact]
        public void UploadNeedsThePasswordOfTheApplication()
        {
            // The controller already holds a named application protected by a password.
            _plc.Application = new PlcApplication { Name = "Line 2", ManagementLevel = ManagementLevel.L1, Password = "secret" };
            _connection.ConnectCommandExecute();

            // Without the device password the upload does not change the project.
            _connection.UploadCommandExecute();
            Assert.Null(SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ProjectInformations.ProjectName);

            _connection.DisconnectCommandExecute();
            // The password is set on the device while disconnected, then the connection is made
            // again.
            _connection.ConnectionDevicesController.SelectedDevice.UserPassword = "secret";
            _connection.ConnectCommandExecute();
            _connection.UploadCommandExecute();
            Assert.Equal("Line 2", SoMachineBasicContext.Instance.CurrentProject.GlobalProperties.ProjectInformations.ProjectName);
            // The uploaded project is no longer the default one.
            Assert.False(SoMachineBasicContext.Instance.CurrentProject.IsDefaultProject);
        }

        [Fact]
        public void LostControllerDisconnects()
        {
            _connection.ConnectCommandExecute();
            _plc.IsReachable = false;

            // One poll is enough to notice the lost controller and disconnect.
            ConnectionPollingService.Instance.Poll();

            Assert.False(_connection.ApplicationContext.IsConnected);
            Assert.Equal(PlcStates.NotConnected, _connection.PlcState);
        }

        [Theory]
        [InlineData("192.168.0.10", true)]
        [InlineData("192.168.0", false)]
        [InlineData("127.0.0.1", false)]
        public void TypedIpAddressMustBeANewIpv4Address(string address, bool valid)
        {
            _connection.ConnectionDevicesController.ManualIpAddress = address;
            Assert.Equal(valid, _connection.ConnectionDevicesController.CanAddManualDevice());
        }

        /// <summary>
        /// Builds one POU named Main with an IL rung for each code given, adds it to the project,
        /// then connects, downloads and runs it, and returns the POU so tests can reach its rung
        /// controllers through the workspace.
        /// </summary>
        private FreePou DownloadAndRun(params string[] ilCodes)
        {
            var pou = new FreePou { Name = "Main" };
            foreach (var ilCode in ilCodes)
            {
                pou.RungEntities.Add(new RungEntity { Language = LanguageType.Il, IlCode = ilCode });
            }

            _connection.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            _connection.ConnectCommandExecute();
            _connection.DownloadCommandExecute();
            _connection.RunCommandExecute();
            return pou;
        }
    }
}
