using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The network objects of the hardware configuration: the bits and registers of the Modbus I/O
    /// scanner's channels, the EtherNet/IP server's assemblies and the Modbus TCP server's registers.
    /// </summary>
    public partial class PlcObjectRegistry
    {
        private static readonly ProgramTreeItemType[] NetworkKinds =
        {
            ProgramTreeItemType.DigitalInputIoScanner, ProgramTreeItemType.DigitalOutputIoScanner, ProgramTreeItemType.RegisterInputIoScanner,
            ProgramTreeItemType.RegisterOutputIoScanner, ProgramTreeItemType.InputAssembly, ProgramTreeItemType.OutputAssembly,
            ProgramTreeItemType.InputRegister, ProgramTreeItemType.HoldingRegister
        };

        // The kinds whose objects take a value on fallback (their grids' fallback column).
        private static readonly ProgramTreeItemType[] FallbackKinds =
        {
            ProgramTreeItemType.DigitalOutputIoScanner, ProgramTreeItemType.RegisterOutputIoScanner, ProgramTreeItemType.OutputAssembly, ProgramTreeItemType.InputRegister
        };

        // The address prefix of each kind (the workspace's go-to reads them so), and for the I/O scanner's
        // kinds the Modbus functions whose channels read or write the kind's objects.
        private static readonly Dictionary<ProgramTreeItemType, KeyValuePair<string, int[]>> NetworkPrefixes = new Dictionary<ProgramTreeItemType, KeyValuePair<string, int[]>>
        {
            { ProgramTreeItemType.DigitalInputIoScanner, new KeyValuePair<string, int[]>("IN", new[] { 1, 2 }) },
            { ProgramTreeItemType.DigitalOutputIoScanner, new KeyValuePair<string, int[]>("QN", new[] { 5, 15 }) },
            { ProgramTreeItemType.RegisterInputIoScanner, new KeyValuePair<string, int[]>("IWN", new[] { 3, 4, 23 }) },
            { ProgramTreeItemType.RegisterOutputIoScanner, new KeyValuePair<string, int[]>("QWN", new[] { 6, 16, 23 }) },
            { ProgramTreeItemType.InputAssembly, new KeyValuePair<string, int[]>("IWE", null) },
            { ProgramTreeItemType.OutputAssembly, new KeyValuePair<string, int[]>("QWE", null) },
            { ProgramTreeItemType.InputRegister, new KeyValuePair<string, int[]>("IWM", null) },
            { ProgramTreeItemType.HoldingRegister, new KeyValuePair<string, int[]>("QWM", null) }
        };

        /// <summary>
        /// Gets the network objects of a kind, each keeping its symbol in the project's store. The I/O
        /// scanner's: for each channel of the serial lines set to the I/O scanner (numbered in their
        /// order) whose function reads or writes the kind, its objects 0 to its length - 1 (%IWN2.0 is the
        /// first register of channel 2). The servers' (%IWE, %QWE while the EtherNet/IP server runs, %IWM,
        /// %QWM while the Modbus TCP server runs): 0 up to the greatest one the rungs use. None for another kind.
        /// The objects of %QN, %QWN, %QWE and %IWM are NetworkObjects keeping their fallback value in the project.
        /// </summary>
        private IEnumerable<BasePlcObject> GetNetworkObjects(ProgramTreeItemType kind)
        {
            KeyValuePair<string, int[]> prefix;
            if (!NetworkPrefixes.TryGetValue(kind, out prefix))
            {
                return Enumerable.Empty<BasePlcObject>();
            }

            var plc = this._project().HardwareConfiguration.Plc;
            var controllers = new ControllerBaseObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Where(c => c != null).ToList();
            if (prefix.Value == null)
            {
                var ethernet = controllers.Select(c => c.EthernetConfiguration).Where(e => e != null).ToList();
                var running = kind == ProgramTreeItemType.InputAssembly || kind == ProgramTreeItemType.OutputAssembly
                    ? ethernet.Any(e => e.EthernetIpEntity.Enabled) : ethernet.Any(e => e.ModbusTcpSlave.Enabled);
                return FallbackKinds.Contains(kind) ? this.WithFallbackValues(this.GetUsedAddresses(prefix.Key, running)) : this.GetUsedObjects(prefix.Key, running);
            }

            var addresses = new List<string>();
            var lines = new[] { plc.SerialLineConfiguration }.Concat(controllers.Select(c => c.AdditionalSerialLineConfiguration))
                .Where(l => l != null && l.Protocol == Protocol.ModbusIoScanner);
            var channels = lines.SelectMany(l => l.IoScannerChannels).ToList();
            for (var channel = 0; channel < channels.Count; channel++)
            {
                if (prefix.Value.Contains(channels[channel].FunctionCode))
                {
                    addresses.AddRange(Enumerable.Range(0, channels[channel].Length).Select(i => string.Format(CultureInfo.InvariantCulture, "%{0}{1}.{2}", prefix.Key, channel, i)));
                }
            }

            return FallbackKinds.Contains(kind) ? this.WithFallbackValues(addresses) : this.WithSymbols(addresses);
        }

        private IEnumerable<BasePlcObject> WithFallbackValues(IEnumerable<string> addresses)
        {
            var program = this._project().SoftwareConfiguration;
            foreach (var address in addresses)
            {
                var item = new NetworkObject { Address = address };
                item.AttachSymbolStore(program.Symbols);
                item.AttachFallbackStore(program.NetworkFallbackValues);
                yield return item;
            }
        }

        /// <summary>
        /// Gets the objects of a prefix 0 up to the greatest one the rungs use (none while not running).
        /// </summary>
        private IEnumerable<BasePlcObject> GetUsedObjects(string prefix, bool running)
        {
            return this.WithSymbols(this.GetUsedAddresses(prefix, running));
        }

        private IEnumerable<string> GetUsedAddresses(string prefix, bool running)
        {
            var used = new MappingService().GetUsedIndexes(this._project().SoftwareConfiguration, prefix);
            var count = running && used.Count > 0 ? used.Max() + 1 : 0;
            return Enumerable.Range(0, count).Select(i => "%" + prefix + i.ToString(CultureInfo.InvariantCulture));
        }

        private IEnumerable<BasePlcObject> WithSymbols(IEnumerable<string> addresses)
        {
            var symbols = this._project().SoftwareConfiguration.Symbols;
            foreach (var address in addresses)
            {
                var item = new BaseObject { Address = address };
                item.AttachSymbolStore(symbols);
                yield return item;
            }
        }
    }
}
