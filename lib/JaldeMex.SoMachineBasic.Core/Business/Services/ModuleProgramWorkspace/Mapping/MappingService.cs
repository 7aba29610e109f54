using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Allocates the objects of a kind (%TM0, %TM1, ...) that the configuration grids list, and reads
    /// the addresses back.
    /// </summary>
    public class MappingService
    {
        private static readonly Dictionary<ProgramTreeItemType, string> Prefixes = new Dictionary<ProgramTreeItemType, string>
        {
            { ProgramTreeItemType.MemoryBit, "M" },
            { ProgramTreeItemType.MemoryByteWorld, "MW" },
            { ProgramTreeItemType.ConstantBitByte, "KW" },
            { ProgramTreeItemType.SystemBit, "S" },
            { ProgramTreeItemType.SystemWordByte, "SW" },
            { ProgramTreeItemType.Timer, "TM" },
            { ProgramTreeItemType.Counter, "C" },
            { ProgramTreeItemType.FastCounter, "FC" },
            { ProgramTreeItemType.Register, "R" },
            { ProgramTreeItemType.Drum, "DR" },
            { ProgramTreeItemType.ShiftBitRegister, "SBR" },
            { ProgramTreeItemType.StepCounter, "SC" },
            { ProgramTreeItemType.Message, "MSG" },
            { ProgramTreeItemType.ScheduleBlock, "SCH" },
            { ProgramTreeItemType.Hsc, "HSC" },
            { ProgramTreeItemType.GrafcetSteps, "X" },
            { ProgramTreeItemType.MotionTaskTables, "MTT" },
            { ProgramTreeItemType.ReadVarBasic, "READVAR" },
            { ProgramTreeItemType.WriteVarBasic, "WRITEVAR" },
            { ProgramTreeItemType.WriteReadVarBasic, "WRITEREADVAR" },
            { ProgramTreeItemType.SendRecvSMS, "SENDRECVSMS" },
            { ProgramTreeItemType.McMotionTaskPto, "MCMOTIONTASK" },
            { ProgramTreeItemType.McPowerPto, "MCPOWER" },
            { ProgramTreeItemType.McMoveAbsolutePto, "MCMOVEABS" },
            { ProgramTreeItemType.McHomePto, "MCHOME" },
            { ProgramTreeItemType.McSetPositionPto, "MCSETPOS" },
            { ProgramTreeItemType.McStopPto, "MCSTOP" },
            { ProgramTreeItemType.McHaltPto, "MCHALT" },
            { ProgramTreeItemType.McReadActualPositionPto, "MCREADPOS" },
            { ProgramTreeItemType.Pids, "PID" }
        };

        private static readonly Regex AddressRegex = new Regex(@"^%(([A-Za-z]+_*)+)([0-9]+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets the address prefix of the objects of a kind (TM for the timers), or null for a kind
        /// that has no numbered objects.
        /// </summary>
        public static string GetAddressPrefix(ProgramTreeItemType kind)
        {
            string prefix;
            return Prefixes.TryGetValue(kind, out prefix) ? prefix : null;
        }

        /// <summary>
        /// Gets the kind of numbered objects of an address prefix (TM: the timers).
        /// </summary>
        public static bool TryGetKind(string prefix, out ProgramTreeItemType kind)
        {
            kind = Prefixes.FirstOrDefault(p => p.Value == prefix).Key;
            return Prefixes.ContainsValue(prefix ?? string.Empty);
        }

        /// <summary>
        /// Gets the list of the application's objects of a kind, or null for a kind the application does not list.
        /// </summary>
        public static object GetObjects(SoftwareConfiguration application, ProgramTreeItemType kind)
        {
            switch (kind)
            {
                case ProgramTreeItemType.Timer:
                    return application.Timers;
                case ProgramTreeItemType.Counter:
                    return application.Counters;
                case ProgramTreeItemType.MemoryBit:
                    return application.MemoryBits;
                case ProgramTreeItemType.MemoryByteWorld:
                    return application.MemoryWords;
                case ProgramTreeItemType.ConstantBitByte:
                    return application.ConstantWords;
                case ProgramTreeItemType.FastCounter:
                    return application.FastCounters;
                case ProgramTreeItemType.Register:
                    return application.Registers;
                case ProgramTreeItemType.Drum:
                    return application.Drums;
                case ProgramTreeItemType.ShiftBitRegister:
                    return application.ShiftBitRegisters;
                case ProgramTreeItemType.StepCounter:
                    return application.StepCounters;
                case ProgramTreeItemType.Message:
                    return application.Messages;
                case ProgramTreeItemType.ScheduleBlock:
                    return application.ScheduleBlocks;
                case ProgramTreeItemType.MotionTaskTables:
                    return application.MotionTaskTables;
                case ProgramTreeItemType.ReadVarBasic:
                    return application.ReadVarBlocks;
                case ProgramTreeItemType.WriteVarBasic:
                    return application.WriteVarBlocks;
                case ProgramTreeItemType.WriteReadVarBasic:
                    return application.WriteReadVarBlocks;
                case ProgramTreeItemType.SendRecvSMS:
                    return application.SendRecvSmsBlocks;
                case ProgramTreeItemType.Pids:
                    return application.Pids;
                default:
                    ObservableCollection<FunctionBlock> blocks;
                    return application.PtoBlocks.TryGetValue(kind, out blocks) ? blocks : null;
            }
        }

        /// <summary>
        /// Reads an address (%TM12) into its prefix (TM, in capitals) and index (12).
        /// </summary>
        public static bool TryParseAddress(string address, out string prefix, out int index)
        {
            prefix = null;
            index = -1;
            var match = address == null ? Match.Empty : AddressRegex.Match(address);
            if (!match.Success || !int.TryParse(match.Groups[3].Value, NumberStyles.None, CultureInfo.InvariantCulture, out index))
            {
                index = -1;
                return false;
            }

            prefix = match.Groups[1].Value.ToUpperInvariant();
            return true;
        }

        /// <summary>
        /// Makes the list hold the objects 0 to count - 1 of the kind, each at its address: the objects
        /// kept keep their symbol and comment, the new ones (of the kind's class) are added at the end, those past the count go.
        /// </summary>
        public void Allocate<T>(ObservableCollection<T> objects, ProgramTreeItemType kind, int count) where T : BaseObject, new()
        {
            var prefix = GetAddressPrefix(kind);
            while (objects.Count > count)
            {
                objects.RemoveAt(objects.Count - 1);
            }

            for (int index = 0; index < count; index++)
            {
                if (index == objects.Count)
                {
                    objects.Add(FunctionBlock.Create<T>(kind));
                }

                objects[index].Index = index;
                objects[index].Address = "%" + prefix + index.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the POUs of rungs of the application: the master task's (with the Grafcet steps' and
        /// transitions'), the periodic task's, the events' and the free POUs.
        /// </summary>
        public static IEnumerable<IlLadderPou> Pous(SoftwareConfiguration application)
        {
            return application.MastPous.OfType<IlLadderPou>()
                .Concat(application.MastPous.OfType<GrafcetPou>().SelectMany(g => g.Elements.OfType<GrafcetCellElement>().Select(e => e.ElementPou)))
                .Concat(application.PeriodicPous).Concat(application.EventPous).Concat(application.FreePous);
        }

        /// <summary>
        /// Gets the indexes of the objects with the prefix that the rungs of the application use
        /// (%TM4 in a rung's code uses timer 4; %TM4.Q too).
        /// </summary>
        public ISet<int> GetUsedIndexes(SoftwareConfiguration application, string prefix)
        {
            var used = new HashSet<int>();
            var pous = Pous(application);
            var regex = new Regex("%" + Regex.Escape(prefix) + @"([0-9]+)(?![0-9A-Za-z_])", RegexOptions.IgnoreCase);
            foreach (var rung in pous.SelectMany(p => p.RungEntities))
            {
                foreach (Match match in regex.Matches(rung.IlCode ?? string.Empty))
                {
                    used.Add(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
                }
            }

            return used;
        }
    }
}
