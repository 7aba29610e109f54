using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The registry of the current project's PLC objects: the objects of the object configuration, the
    /// I/O objects of the hardware configuration and the symbols of the symbol store, found by address.
    /// </summary>
    public partial class PlcObjectRegistry
    {
        private readonly Func<SoMachineBasicProject> _project;

        /// <summary>
        /// Initializes a new registry over the project that the function gives.
        /// </summary>
        public PlcObjectRegistry(Func<SoMachineBasicProject> project)
        {
            this._project = project;
        }

        /// <summary>
        /// Gets every object of the project: the program's objects, the hardware's, then the symbols.
        /// </summary>
        public IEnumerable<BasePlcObject> AllObjects
        {
            get
            {
                var program = this._project().SoftwareConfiguration;
                var plc = this._project().HardwareConfiguration.Plc;
                var devices = new DeviceObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Concat(plc.Extensions).Where(d => d != null).ToList();
                devices.ForEach(d => d.AttachSymbolStore(program.Symbols));
                return new IEnumerable<BasePlcObject>[]
                {
                    program.Timers, program.Counters, program.MemoryBits, program.MemoryWords, program.ConstantWords, program.FastCounters,
                    program.Registers, program.Drums, program.ShiftBitRegisters, program.StepCounters, program.Messages, program.ScheduleBlocks, program.MotionTaskTables,
                    program.ReadVarBlocks, program.WriteVarBlocks, program.WriteReadVarBlocks, program.SendRecvSmsBlocks, program.PtoBlocksAndPids,
                    devices.SelectMany(d => d.DigitalInputs), devices.SelectMany(d => d.DigitalOutputs), devices.SelectMany(d => d.AnalogInputs),
                    devices.SelectMany(d => d.AnalogOutputs), devices.SelectMany(d => d.HighSpeedCounters),
                    plc.Cpu == null ? Enumerable.Empty<BasePlcObject>() : plc.Cpu.PulseTrainOutputs,
                    NetworkKinds.SelectMany(this.GetNetworkObjects),
                    program.Symbols
                }.SelectMany(o => o);
            }
        }

        /// <summary>
        /// Tells whether the registry gives the objects of a toolbox kind that has no address prefix of
        /// the object configuration (the digital and analog I/O, the Grafcet steps, the network objects).
        /// </summary>
        public static bool IsDerivedKind(ProgramTreeItemType kind)
        {
            return NetworkKinds.Contains(kind) || new[] { ProgramTreeItemType.Input, ProgramTreeItemType.Output, ProgramTreeItemType.AnalogInput,
                ProgramTreeItemType.AnalogOutput, ProgramTreeItemType.GrafcetSteps }.Contains(kind);
        }

        /// <summary>
        /// Gets the objects of a toolbox kind that the program does not list itself: the I/O objects
        /// (digital and analog inputs and outputs, high speed counters, pulse generators) that the
        /// hardware configuration holds, in the order of its devices, the Grafcet step bits of the
        /// CPU (%X0 up to its count), each defined when a step of the program has its number and keeping
        /// its symbol in the project's store, the system bits and words (%S, %SW: no file gives their count, so 0 up
        /// to the greatest one the rungs use) and the network objects (see GetNetworkObjects); none for another kind.
        /// </summary>
        public IEnumerable<BasePlcObject> GetDerivedObjects(ProgramTreeItemType kind)
        {
            var plc = this._project().HardwareConfiguration.Plc;
            var devices = new DeviceObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Concat(plc.Extensions).Where(d => d != null).ToList();
            devices.ForEach(d => d.AttachSymbolStore(this._project().SoftwareConfiguration.Symbols));
            switch (kind)
            {
                case ProgramTreeItemType.Input:
                    return devices.SelectMany(d => d.DigitalInputs);
                case ProgramTreeItemType.Output:
                    return devices.SelectMany(d => d.DigitalOutputs);
                case ProgramTreeItemType.AnalogInput:
                    return devices.SelectMany(d => d.AnalogInputs);
                case ProgramTreeItemType.AnalogOutput:
                    return devices.SelectMany(d => d.AnalogOutputs);
                case ProgramTreeItemType.HighSpeedCounter:
                    return devices.SelectMany(d => d.HighSpeedCounters);
                case ProgramTreeItemType.PulseGenerators:
                    return plc.Cpu == null ? Enumerable.Empty<BasePlcObject>() : plc.Cpu.PulseTrainOutputs;
                case ProgramTreeItemType.GrafcetSteps:
                    return this.GetGrafcetSteps(plc.Cpu == null ? 0 : plc.Cpu.TechnicalConfiguration.GrafcetBitsMax);
                case ProgramTreeItemType.SystemBit:
                case ProgramTreeItemType.SystemWord:
                    return this.GetUsedObjects(MappingService.GetAddressPrefix(kind), true);
                default:
                    return this.GetNetworkObjects(kind);
            }
        }

        private IEnumerable<BasePlcObject> GetGrafcetSteps(int count)
        {
            var program = this._project().SoftwareConfiguration;
            var defined = new HashSet<int>(program.MastPous.OfType<GrafcetPou>().SelectMany(g => g.Elements.OfType<GrafcetNodeStep>())
                .Where(s => s.StepIlLadderPou != null).Select(s => s.StepIlLadderPou.StepNumber));
            for (var index = 0; index < count; index++)
            {
                var step = new GrafcetStep { Index = index, Address = "%X" + index.ToString(System.Globalization.CultureInfo.InvariantCulture), Defined = defined.Contains(index) };
                step.AttachSymbolStore(program.Symbols);
                yield return step;
            }
        }

        /// <summary>
        /// Finds the object of an address (any case), with the POUs that use it in its usages. A symbol of
        /// the store is found when no other object has the address. When none is found and create is true, or the
        /// rungs use it, an address of the object configuration (%TM7) allocates the objects of its kind up to it. A bit of a
        /// word (%MW3:X0, as a ladder element names it) gives its word.
        /// </summary>
        /// <returns>the object, or null</returns>
        public BasePlcObject GetPlcObject(string address, bool create)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return null;
            }

            address = address.Trim();
            var found = this.AllObjects.FirstOrDefault(o => string.Equals(o.Address, address, StringComparison.OrdinalIgnoreCase));
            var wordBit = found == null ? WatchListHelper.BitExtraction.Match(address) : Match.Empty;
            if (wordBit.Success)
            {
                return this.GetPlcObject(wordBit.Groups[1].Value, create);
            }

            string prefix;
            int index;
            ProgramTreeItemType kind;
            if (found == null && MappingService.TryParseAddress(address, out prefix, out index) && MappingService.TryGetKind(prefix, out kind)
                && (create || new MappingService().GetUsedIndexes(this._project().SoftwareConfiguration, prefix).Contains(index)))
            {
                found = Allocate(MappingService.GetObjects(this._project().SoftwareConfiguration, kind), kind, index);
            }

            if (found != null && !(found is CustomSymbol))
            {
                this.UpdateUsages(found);
            }

            return found;
        }

        internal static BasePlcObject Allocate(object objects, ProgramTreeItemType kind, int index)
        {
            var service = new MappingService();
            if (objects is ObservableCollection<PresetFunctionBlock>)
            {
                return Allocate(service, (ObservableCollection<PresetFunctionBlock>)objects, kind, index);
            }

            if (objects is ObservableCollection<FunctionBlock>)
            {
                return Allocate(service, (ObservableCollection<FunctionBlock>)objects, kind, index);
            }

            if (objects is ObservableCollection<FunctionBlocks.Pto.MotionTaskTable>)
            {
                return Allocate(service, (ObservableCollection<FunctionBlocks.Pto.MotionTaskTable>)objects, kind, index);
            }

            if (objects is ObservableCollection<MessageBlock>)
            {
                return Allocate(service, (ObservableCollection<MessageBlock>)objects, kind, index);
            }

            if (objects is ObservableCollection<WordObject>)
            {
                return Allocate(service, (ObservableCollection<WordObject>)objects, kind, index);
            }

            return objects is ObservableCollection<BaseObject> ? Allocate(service, (ObservableCollection<BaseObject>)objects, kind, index) : null;
        }

        private static BasePlcObject Allocate<T>(MappingService service, ObservableCollection<T> objects, ProgramTreeItemType kind, int index) where T : BaseObject, new()
        {
            service.Allocate(objects, kind, Math.Max(objects.Count, index + 1));
            return objects[index];
        }

        /// <summary>
        /// Lists in the object's usages the POUs whose rungs name its address.
        /// </summary>
        internal void UpdateUsages(BasePlcObject plcObject)
        {
            var pous = MappingService.Pous(this._project().SoftwareConfiguration);
            var regex = new Regex(Regex.Escape(plcObject.Address) + @"(?![0-9A-Za-z_])", RegexOptions.IgnoreCase);
            plcObject.Usages.Clear();
            foreach (var pou in pous.Where(p => p.RungEntities.Any(r => regex.IsMatch(r.IlCode ?? string.Empty))))
            {
                plcObject.Usages.Add(pou.Name);
            }
        }
    }
}
