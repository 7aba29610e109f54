/*
 * Tests the mapping layer that shows the PLC objects of one kind as an editable grid and applies
 * edits to the project. MappingService numbers objects, parses addresses and collects the indexes
 * used by rung IL code. The row view models hold edits, validate them and write them on SetClean
 * or undo them on Cancel. MappingController builds rows for SelectedMappingType from the current
 * project; its ApplyAll writes every row and sends errors to the attached ICommonView. The
 * controller tests first replace the project in the shared context singleton, so they depend on
 * that state.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class MappingTests
    {
        [Fact]
        public void AllocationNumbersObjectsFromZeroAndKeepsTheirSymbols()
        {
            var timers = new ObservableCollection<PresetFunctionBlock>();
            var service = new MappingService();
            service.Allocate(timers, ProgramTreeItemType.Timer, 3);
            timers[1].Symbol = "Delay";

            // After the calls with 2 and then 4, there are four timers, %TM0 to %TM3, numbered
            // from zero, and the symbol on index 1 survives both calls.
            service.Allocate(timers, ProgramTreeItemType.Timer, 2);
            service.Allocate(timers, ProgramTreeItemType.Timer, 4);

            Assert.Equal(new[] { "%TM0", "%TM1", "%TM2", "%TM3" }, timers.Select(t => t.Address));
            Assert.Equal(new[] { 0, 1, 2, 3 }, timers.Select(t => t.Index));
            Assert.Equal("Delay", timers[1].Symbol);
            Assert.Null(timers[2].Symbol);
        }

        [Fact]
        public void AddressesReadBackIntoPrefixAndIndex()
        {
            string prefix;
            int index;
            // The prefix comes back in upper case without "%", and the digits become the index:
            // "%sbr12" gives "SBR" and 12.
            Assert.True(MappingService.TryParseAddress("%sbr12", out prefix, out index));
            Assert.Equal("SBR", prefix);
            Assert.Equal(12, index);
            // An address with no digits fails to parse and sets the index to -1.
            Assert.False(MappingService.TryParseAddress("%TM", out prefix, out index));
            Assert.Equal(-1, index);
        }

        [Fact]
        public void UsedObjectsAreThoseOfTheirOwnPrefixInEveryTask()
        {
            var application = new Entities.Program.SoftwareConfiguration();
            var mast = new IlLadderPou();
            // For prefix "M", %MW7 is not counted even though it starts with M, while %m5 from the
            // periodic task is counted, so the result is {2, 5}.
            mast.RungEntities.Add(new RungEntity { IlCode = "LD %M2\nST %MW7" });
            var periodic = new Entities.Program.NewProgramModel.Pou.PeriodicPou();
            periodic.RungEntities.Add(new RungEntity { IlCode = "LD %m5" });
            application.MastPous.Add(mast);
            application.PeriodicPous.Add(periodic);

            var used = new MappingService().GetUsedIndexes(application, "M");

            Assert.Equal(new[] { 2, 5 }, used.OrderBy(i => i));
        }

        [Fact]
        public void PresetOutOfRangeIsNotApplied()
        {
            var timer = new PresetFunctionBlock { Preset = 10 };
            // 32768 is one past the Int16 maximum of 32767.
            var row = new PresetFunctionBlockViewModel(timer) { Preset = 32768 };

            // The bad preset is not written: the row keeps an error, stays Dirty, and the timer
            // keeps 10.
            Assert.NotNull(row.Error);
            Assert.False(row.SetClean());
            Assert.Equal(10, timer.Preset);
            Assert.True(row.Dirty);

            // 32767 is the upper bound, so it is accepted, written, and the Dirty flag clears.
            row.Preset = 32767;
            Assert.True(row.SetClean());
            Assert.Equal(32767, timer.Preset);
            Assert.False(row.Dirty);
        }

        [Fact]
        public void CancelBringsBackTheProjectValues()
        {
            var counter = new PresetFunctionBlock { Symbol = "Parts", Preset = 5 };
            // Cancel brings back the project values even while the preset -1 is pending.
            var row = new PresetFunctionBlockViewModel(counter) { Symbol = "Boxes", Preset = -1 };

            row.Cancel();

            Assert.Equal("Parts", row.Symbol);
            Assert.Equal(5, row.Preset);
            Assert.False(row.Dirty);
        }

        [Fact]
        public void ARowRefusesASymbolThatIsNotValid()
        {
            var row = new DataConfigurationViewModelBase(new Entities.BaseObjects.BaseObject { Address = "%M3" }) { Symbol = "Start" };

            // A symbol with a space and "!" is refused, and the row keeps its earlier symbol
            // without throwing.
            row.Symbol = "bad sym!";

            Assert.Equal("Start", row.Symbol);
        }

        [Fact]
        public void EnumStringsReadBothWays()
        {
            // GetStringValue returns a member's string attribute, or null when the member has
            // none; StringEnum.Parse maps such a string back to its member.
            Assert.Equal("MotionStepType_Halt", MotionStepTypeEnum.Halt.GetStringValue());
            Assert.Null(MotionStepTypeEnum.MultipleAxes.GetStringValue());
            Assert.Equal(FBComObjTypeParameterEnums.IW, StringEnum.Parse(typeof(FBComObjTypeParameterEnums), "ObjectTypeIW"));
            Assert.False(StringEnum.IsStringDefined(typeof(FBComObjTypeParameterEnums), "ObjectTypeX"));
        }

        [Fact]
        public void BaseNumbersHaveTheWidthOfTheirType()
        {
            // The output is padded to the full width of the type: 4 hex or 16 binary digits for
            // Int16, and 8 hex digits for Int32; -1 as Int16 gives FFFF.
            Assert.Equal("FFFF", ValueTobaseNumberHelper.ConvertFromInt16("-1", 16));
            Assert.Equal("0000000000000101", ValueTobaseNumberHelper.ConvertFromInt16("5", 2));
            Assert.Equal("0000007F", ValueTobaseNumberHelper.ConvertFromInt32("127", 16));
        }

        /// <summary>
        /// A view that gathers reported messages so the tests can count and read them.
        /// </summary>
        private class ReportView : ICommonView
        {
            public List<ReportMessage> Messages = new List<ReportMessage>();

            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) { Messages.AddRange(messages); }
        }

        [Fact]
        public void GridAllocatesTheObjectsTheRungsUseAndReportsInvalidEdits()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var pou = new IlLadderPou();
            // %TM3 through BLK and %TM1 through .Q mark timers 3 and 1 as used, while %TMX9 does
            // not count as a timer, so the grid runs from %TM0 to %TM3.
            pou.RungEntities.Add(new RungEntity { IlCode = "BLK %TM3\nLD %TM1.Q\nST %TMX9" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            var view = new ReportView();
            var controller = new MappingController { AttachedView = view };

            controller.SelectedMappingType = ProgramTreeItemType.TimerFB;
            Assert.True(controller.HasPreset);
            Assert.Equal(new[] { false, true, false, true }, controller.AllDataObjectsVm.Select(r => r.Used));
            ((PresetFunctionBlockViewModel)controller.AllDataObjectsVm[3]).Preset = 40000;
            controller.AllDataObjectsVm[1].Symbol = "Delay";

            // ApplyAll returns false but still writes the valid row. The failing timer keeps
            // preset 0, and one message starting with %TM3 is reported.
            Assert.False(controller.ApplyAll());
            Assert.Equal("Delay", SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Timers[1].Symbol);
            Assert.Equal(0, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Timers[3].Preset);
            Assert.Single(view.Messages);
            Assert.StartsWith("%TM3", view.Messages[0].Message);
        }
    
        [Fact]
        public void TheFastCountersGridCarriesTheirPresets()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var pou = new IlLadderPou();
            // Reading %FC0.D marks fast counter 0 as used, and the grid holds only that one row.
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %FC0.D\nST %Q0.0" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            var controller = new MappingController { SelectedMappingType = ProgramTreeItemType.FastCounter };

            Assert.True(controller.HasPreset);
            var row = Assert.IsType<PresetFunctionBlockViewModel>(controller.AllDataObjectsVm.Single());
            row.Preset = 500;
            Assert.True(controller.ApplyAll());
            Assert.Equal(500, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.FastCounters[0].Preset);
        }

        [Fact]
        public void TheIoObjectsGridListsTheHardwaresObjectsAndAppliesTheirSymbols()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var cpu = new CpuDeviceObject();
            cpu.DigitalInputs.Add(new DiscretInput { Address = "%I0.0" });
            cpu.DigitalInputs.Add(new DiscretInput { Address = "%I0.1" });
            project.HardwareConfiguration.Plc.Cpu = cpu;
            var pou = new IlLadderPou { Name = "Main" };
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %I0.1\nST %Q0.0" });
            project.SoftwareConfiguration.MastPous.Add(pou);
            var controller = new MappingController { AttachedView = new ReportView() };

            controller.SelectedMappingType = ProgramTreeItemType.Input;
            // The Input grid lists the CPU's digital inputs, and %I0.1 counts as used because the
            // rung reads it.
            Assert.Equal(new[] { "%I0.0", "%I0.1" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.Equal(new[] { false, true }, controller.AllDataObjectsVm.Select(r => r.Used));
            controller.AllDataObjectsVm[0].Symbol = "Start";
            // The edited symbol stays in the row until ApplyAll writes it to the input.
            Assert.True(string.IsNullOrEmpty(cpu.DigitalInputs[0].Symbol));

            Assert.True(controller.ApplyAll());
            Assert.Equal("Start", cpu.DigitalInputs[0].Symbol);
        }
    
        [Fact]
        public void TheGrafcetStepsGridListsTheCpusStepBitsWithThoseTheProgramDefines()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            project.HardwareConfiguration.Plc.Cpu = new CpuDeviceObject();
            // GrafcetBitsMax of 3 gives the rows %X0 to %X2, and only step 1, which the chart
            // defines, is marked Defined.
            project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax = 3;
            var grafcet = new GrafcetPou { Name = "Chart" };
            grafcet.Elements.Add(new GrafcetNodeStep(new GrafcetStepPou { StepNumber = 1 }));
            project.SoftwareConfiguration.MastPous.Add(grafcet);
            var controller = new MappingController { AttachedView = new ReportView() };

            controller.SelectedMappingType = ProgramTreeItemType.GrafcetSteps;
            Assert.Equal(new[] { "%X0", "%X1", "%X2" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.Equal(new[] { false, true, false }, controller.AllDataObjectsVm.Select(r => ((GrafcetStep)r.BaseObject).Defined));
            controller.AllDataObjectsVm[1].Symbol = "Filling";
            Assert.True(controller.ApplyAll());
            // The applied step symbol is stored in the project's Symbols list under its address.
            Assert.Equal("Filling", project.SoftwareConfiguration.Symbols.Single(s => s.Address == "%X1").Symbol);
        }

        [Fact]
        public void TheSystemBitsAndWordsRunUpToTheGreatestOneTheRungsUse()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var pou = new IlLadderPou();
            // %S6 makes the system bit grid run %S0 to %S6, which is 7 rows, and the bit reference
            // %SW2:X1 makes the system word grid run up to %SW2.
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %S6\nST %SW2:X1" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            var controller = new MappingController { SelectedMappingType = ProgramTreeItemType.SystemBit };

            Assert.Equal(7, controller.AllDataObjectsVm.Count);
            Assert.True(controller.AllDataObjectsVm[6].Used);
            controller.SelectedMappingType = ProgramTreeItemType.SystemWordByte;
            Assert.Equal(new[] { "%SW0", "%SW1", "%SW2" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
        }

        [Fact]
        public void TheNetworkObjectGridsListTheIoScannerChannelsAndTheServersRegisters()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var line = project.HardwareConfiguration.Plc.SerialLineConfiguration;
            line.Protocol = Entities.PLCObjects.SerialLine.Protocol.ModbusIoScanner;
            // Function code 15 writes coils and function code 3 reads holding registers, so the
            // second channel, index 1, has length 2 and gives the register inputs %IWN1.0 and
            // %IWN1.1.
            line.IoScannerChannels.Add(new Entities.PLCObjects.SerialLine.IoScannerChannel { FunctionCode = 15, Length = 4 });
            line.IoScannerChannels.Add(new Entities.PLCObjects.SerialLine.IoScannerChannel { FunctionCode = 3, Length = 2 });
            project.HardwareConfiguration.Plc.Cpu.EthernetConfiguration = new Entities.PLCObjects.Network.EthernetEntity();
            var pou = new IlLadderPou { Name = "Main" };
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %IWN1.1\nST %QWM2" });
            project.SoftwareConfiguration.MastPous.Add(pou);
            var controller = new MappingController { AttachedView = new ReportView() };

            controller.SelectedMappingType = ProgramTreeItemType.RegisterInputIoScanner;
            Assert.Equal(new[] { "%IWN1.0", "%IWN1.1" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.Equal(new[] { false, true }, controller.AllDataObjectsVm.Select(r => r.Used));
            controller.SelectedMappingType = ProgramTreeItemType.HoldingRegister;
            // The holding register grid runs up to %QWM2, the greatest one the rung uses.
            Assert.Equal(new[] { "%QWM0", "%QWM1", "%QWM2" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            controller.AllDataObjectsVm[2].Symbol = "Speed";
            Assert.True(controller.ApplyAll());
            Assert.Equal("Speed", project.SoftwareConfiguration.Symbols.Single(s => s.Address == "%QWM2").Symbol);
            // No input assemblies are derived from this configuration.
            Assert.Empty(SoMachineBasicContext.Instance.PlcObjects.GetDerivedObjects(ProgramTreeItemType.InputAssembly));
        }

        [Fact]
        public void ANetworkObjectsFallbackValueIsAppliedInItsRangeAndKeptByTheProject()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var line = project.HardwareConfiguration.Plc.SerialLineConfiguration;
            line.Protocol = Entities.PLCObjects.SerialLine.Protocol.ModbusIoScanner;
            // A function code 15 channel of length 2 gives the digital outputs %QN0.0 and %QN0.1.
            line.IoScannerChannels.Add(new Entities.PLCObjects.SerialLine.IoScannerChannel { FunctionCode = 15, Length = 2 });
            var controller = new MappingController { AttachedView = new ReportView() };

            controller.SelectedMappingType = ProgramTreeItemType.DigitalOutputIoScanner;
            var row = (NetworkObjectViewModel)controller.AllDataObjectsVm[1];
            // A digital output takes only 0 or 1 as its fallback, so 2 makes ApplyAll fail.
            row.FallbackValue = 2;
            Assert.False(controller.ApplyAll());
            row.FallbackValue = 1;
            Assert.True(controller.ApplyAll());

            // A write and read round trip keeps the fallback under its address, and selecting the
            // type again rebuilds the rows with 0 and 1.
            var read = ProjectFile.Read<SoMachineBasicProject>(ProjectFile.Write(project));
            Assert.Equal(1, read.SoftwareConfiguration.NetworkFallbackValues["%QN0.1"]);
            controller.SelectedMappingType = ProgramTreeItemType.DigitalOutputIoScanner;
            Assert.Equal(new[] { 0, 1 }, controller.AllDataObjectsVm.Cast<NetworkObjectViewModel>().Select(r => r.FallbackValue));
        }
    }
}
