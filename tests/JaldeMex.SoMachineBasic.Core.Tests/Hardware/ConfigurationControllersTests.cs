/*
 * Exercises the editor controllers behind a CPU's configuration: discrete inputs, counters, pulse
 * generators, serial lines, Ethernet, and the hardware tree. Each test builds a fresh project
 * through NewCpu and edits the controller's working rows or entity. It then checks that CanExecute
 * refuses out-of-range values and that the stored configuration changes only on apply. The state
 * they share is the SoMachineBasicContext singleton, which is why every test reinstalls a context
 * first.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Hardware
{
    public class ConfigurationControllersTests
    {
        /// <summary>
        /// Installs a new project and service locator, then lets a HardwareConfigurationController
        /// replace the empty CPU with the requested one. It returns the CPU read back from the
        /// singleton's current project and drops the controller.
        /// </summary>
        private static CpuDeviceObject NewCpu(string reference)
        {
            // Only the constructor's side effects matter: it installs the project and the locator
            // provider, so the instance is not kept.
            new HardwareTestContext();
            var controller = new HardwareConfigurationController { DraggedDevice = new CpuDeviceObject { Reference = reference } };
            controller.ReplaceCpuCommandExecute();
            return SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
        }

        [Fact]
        public void ApplyStoresTheEditedInputsAndCancelPutsTheStoredOnesBack()
        {
            var cpu = NewCpu("CPU24T");
            var controller = new DiscretInputController(cpu);
            // Rows are working copies: edits reach cpu.DigitalInputs only through Apply, and
            // Cancel reloads them from the stored inputs.
            var row = controller.DataObjects[2];
            row.Filter = 12;
            row.Symbol = "START";

            controller.ApplyAllCommandExecute();
            row.Latch = true;
            // Cancel undoes the Latch edit made after the apply, while the applied filter and
            // symbol stay stored, leaving nothing to cancel.
            controller.CancelAllCommandExecute();

            // Row 2 carries address %I0.2, so the row index matches the input's bit number.
            Assert.Equal("%I0.2", cpu.DigitalInputs[2].Address);
            Assert.Equal(12, cpu.DigitalInputs[2].Filter);
            Assert.Equal("START", cpu.DigitalInputs[2].Symbol);
            Assert.False(row.Latch);
            Assert.False(controller.CancelAllCommandCanExecute());
        }

        [Fact]
        public void ASymbolGivenInTheSymbolListReachesTheRowsAndTheEditorsOwnEditsStay()
        {
            var cpu = NewCpu("CPU24T");
            var controller = new DiscretInputController(cpu);
            // An edit made in the editor before the symbol list changes, which must survive the
            // list's apply.
            controller.DataObjects[1].Symbol = "MINE";
            var list = new SymbolListController { NewAddress = "%I0.0", NewSymbol = "START_BTN" };
            list.AddCustomSymbolCommandExecute();
            list.NewAddress = "%I0.1";
            list.NewSymbol = "OTHER";
            list.AddCustomSymbolCommandExecute();
            list.ApplyAllCommandExecute();
            list.SymbolListItemViewModels[0].Comment = "Start";
            // A second apply after the comment edit checks that a later change on the list also
            // reaches the inputs.
            list.ApplyAllCommandExecute();

            controller.ApplyAllCommandExecute();
            // The editor's apply gives %I0.0 the list's symbol but keeps MINE on %I0.1, so the
            // list's OTHER does not overwrite the editor's own edit.
            Assert.Equal(new[] { "START_BTN", "MINE" }, cpu.DigitalInputs.Take(2).Select(input => input.Symbol));
            Assert.Equal("Start", cpu.DigitalInputs[0].Comment);
        }

        [Fact]
        public void AnInvalidRowCannotBeApplied()
        {
            var controller = new DiscretInputController(NewCpu("CPU24T"));
            // One invalid row is enough to block Apply All; a filter of 12 is accepted in the
            // first test, 5 is not.
            controller.DataObjects[0].Filter = 5;
            Assert.False(controller.ApplyAllCommandCanExecute());
        }

        [Fact]
        public void CounterPresetsAndPulseGeneratorLimitsStayInTheirRanges()
        {
            var cpu = NewCpu("CPU24T");
            var counters = new HighSpeedCounterController(cpu);
            counters.SelectedDataObjectVm = counters.DataObjects[0];
            // The preset is checked after the type is set to single phase: 65536 is refused and
            // 65535 accepted, so the bound is inclusive.
            counters.SelectedDataObjectVm.Type = HscType.SinglePhase;
            counters.SelectedDataObjectVm.Preset = 65536;
            Assert.False(counters.ApplySelectedCommandCanExecute());
            counters.SelectedDataObjectVm.Preset = 65535;
            Assert.True(counters.ApplySelectedCommandCanExecute());

            var generators = new PulseTrainOutputController(cpu);
            var generator = generators.DataObjects[1];
            // With software limits on, the high limit must be strictly above the low one: 100 and
            // 100 are refused, 101 passes.
            generator.SwLimitsEnabled = true;
            generator.SoftwareLowLimit = 100;
            generator.SoftwareHighLimit = 100;
            Assert.False(generators.ApplyAllCommandCanExecute());
            generator.SoftwareHighLimit = 101;
            Assert.True(generators.ApplyAllCommandCanExecute());
        }

        [Fact]
        public void AModbusSerialLineTakesAnAddressFrom1To247()
        {
            var cpu = NewCpu("CPU24T");
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            // Edits port 1 as a Modbus slave; SerialLine is the working copy, written to
            // plc.SerialLineConfiguration only on apply, and 248 is refused while 247 is stored.
            var controller = new SerialLineController(plc, cpu, plc.SerialLineConfiguration, 1, Protocol.ModbusSlave);
            controller.SerialLine.SlaveAddress = 248;
            Assert.False(controller.ApplyCommandCanExecute());
            controller.SerialLine.SlaveAddress = 247;
            controller.ApplyCommandExecute();
            Assert.Equal(247, plc.SerialLineConfiguration.SlaveAddress);
        }

        [Fact]
        public void TheIoScannerChannelsAreStoredWithTheLineWhenValid()
        {
            NewCpu("CPU24T");
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            var controller = new SerialLineController(plc, plc.Cpu, plc.SerialLineConfiguration, 1, Protocol.ModbusIoScanner);
            // The assistant's command adds a channel whose Channel is edited in place; a length of
            // 126 blocks apply, and 125 is stored along with the IoScanner protocol the controller
            // was built for.
            controller.IoScannerChannelsAssistant.AddChannelCommand.Execute(null);
            var channel = controller.IoScannerChannelsAssistant.Channels[0].Channel;
            channel.Length = 126;
            Assert.False(controller.ApplyCommandCanExecute());
            channel.Length = 125;
            controller.ApplyCommandExecute();
            Assert.Equal(125, plc.SerialLineConfiguration.IoScannerChannels.Single().Length);
            Assert.Equal(Protocol.ModbusIoScanner, plc.SerialLineConfiguration.Protocol);
        }

        [Fact]
        public void AFixedEthernetAddressMustBeAnIpv4Address()
        {
            var cpu = NewCpu("CPU40E");
            var controller = new EthernetController(cpu.EthernetConfiguration);
            var edited = (EthernetEntity)controller.Edited;
            edited.IpMode = IpMode.Fixed;
            edited.IpAddress = "192.168.1.300";
            Assert.False(controller.ApplyCommandCanExecute());
            edited.IpAddress = "192.168.1.30";
            controller.ApplyCommandExecute();
            Assert.Equal(IpMode.Fixed, cpu.EthernetConfiguration.IpMode);
        }

        [Fact]
        public void ApplyingModbusTcpStoresItsRemoteServers()
        {
            var modbus = NewCpu("CPU40E").EthernetConfiguration.ModbusTcpSlave;
            // The same controller type takes the Modbus TCP slave configuration; a remote server
            // added to the working list reaches the entity only after apply.
            var controller = new EthernetController(modbus);
            controller.AddRemoteServerCommandExecute();
            controller.RemoteServers[0].IpAddress = "10.0.0.2";
            Assert.True(controller.ApplyCommandCanExecute());
            controller.ApplyCommandExecute();
            Assert.Equal("10.0.0.2", modbus.RemoteServers.Single().IpAddress);
        }

        [Fact]
        public void TheDisplayIsPutOnTheFirstSerialLineThroughItsDeviceAndTheLineKeepsItsProtocol()
        {
            NewCpu("CPU40E");
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            plc.SerialLineConfiguration.Protocol = Protocol.AsciiReadWrite;
            // The protocol is set on the stored line before the three-argument controller is
            // built. The last offered reference, which the assert shows is the graphic display, is
            // applied without changing that protocol.
            var controller = new SerialLineController(plc.Cpu, plc.SerialLineConfiguration, 1);
            ((SerialLineConfiguration)controller.SerialLine).ModemReference = controller.SerialLineReferences.Last();
            controller.ApplyCommandExecute();
            Assert.Equal(SerialLineController.GraphicDisplay, plc.SerialLineConfiguration.ModemReference);
            Assert.Equal(Protocol.AsciiReadWrite, plc.SerialLineConfiguration.Protocol);

            ((SerialLineConfiguration)controller.SerialLine).ModemReference = SerialLineController.NoDevice;
            // Choosing NoDevice stores null as the modem reference, not the NoDevice value itself.
            controller.ApplyCommandExecute();
            Assert.Null(plc.SerialLineConfiguration.ModemReference);
            // The second line, built from the CPU's additional serial line configuration, offers
            // only NoDevice, so the display can go on the first line alone.
            Assert.Equal(new[] { SerialLineController.NoDevice }, new SerialLineController(plc.Cpu, ((ControllerBaseObject)plc.Cpu).AdditionalSerialLineConfiguration, 2).SerialLineReferences);
        }

        [Fact]
        public void TheTreeGivesItsNodesTheKindsTheModuleEditorOpens()
        {
            NewCpu("CPU40E");
            var tree = new ModuleHardwareTreeController();
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            plc.Extensions.Add(new ModuleExtensionObject { Reference = "TM3-DI8" });
            plc.Cartridge1 = new CartridgeObject { Reference = "CART-SL", AdditionalSerialLineConfiguration = new SerialLineConfiguration() };

            // The cartridge and extension were added after the tree controller was built, and the
            // asserts still find them under the CPU node.
            var cpu = tree.HardwareTreeViewModel.Items[0];

            // The tree follows the context's project for good: detach it, or the next test's project
            // (with a service locator without the catalog) would make it load.
            var handlers = (System.ComponentModel.PropertyChangedEventHandler)typeof(EntityBase)
                .GetField("PropertyChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(SoMachineBasicContext.Instance);
            // The handlers are read by reflection from EntityBase's event field, and only those
            // whose target is this tree are removed.
            foreach (var handler in handlers.GetInvocationList().Where(h => h.Target == tree))
            {
                SoMachineBasicContext.Instance.PropertyChanged -= (System.ComponentModel.PropertyChangedEventHandler)handler;
            }

            // Serial line nodes are gathered from the CPU's children and grandchildren: ports 1
            // and 2 come from CPU40E, and port 3 comes with the CART-SL cartridge and its extra
            // line configuration.
            var lines = cpu.Children.Concat(cpu.Children.SelectMany(c => c.Children)).Where(c => c.Type == ModuleHardwareTreeItemType.SerialLineDevice).ToList();
            Assert.Equal(new[] { 1, 2, 3 }, lines.Select(c => c.PortNumber));
            // The third line's children are the three modes the editor opens for it, in this
            // order.
            Assert.Equal(
                new[] { ModuleHardwareTreeItemType.SerialLineNode, ModuleHardwareTreeItemType.SerialLineAscii, ModuleHardwareTreeItemType.SerialLineIoScanner },
                lines[2].Children.Select(c => c.Type));
            Assert.Contains(cpu.Children, c => c.Type == ModuleHardwareTreeItemType.EthernetIp);
            // Cartridge and extension nodes are found by their reference in Header and told apart
            // by Type.
            Assert.Equal(ModuleHardwareTreeItemType.DeviceSelectionNameNode, cpu.Children.Single(c => c.Header == "CART-SL").Type);
            Assert.Equal(ModuleHardwareTreeItemType.ExpansionName, cpu.Children.Single(c => c.Header == "TM3-DI8").Type);
        }
    }
}
