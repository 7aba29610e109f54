using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryConsumption
{
    /// <summary>
    /// The memory the built application takes in the controller: program lines, fast memory (the
    /// periodic task), main data memory (the other tasks' code, the objects and their configuration)
    /// and the metadata (symbols and comments), each with what is left.
    /// </summary>
    public class MemoryConsumptionController : BaseController<ICommonView>
    {
        /// <summary>Program lines the controller holds.</summary>
        public const int ProgramLinesCapacity = 10000;

        /// <summary>Bytes of fast memory.</summary>
        public const double FastMemorySize = 65536;

        /// <summary>Bytes of fast memory the system configuration keeps.</summary>
        public const double FastSystemDataSize = 8192;

        /// <summary>Bytes of main data memory.</summary>
        public const double DataMemorySize = 262144;

        /// <summary>Bytes of metadata memory.</summary>
        public const double MetadataSize = 65536;

        /// <summary>Bytes an instruction takes.</summary>
        public const double InstructionSize = 4;

        /// <summary>Bytes the configuration of a function block instance takes.</summary>
        public const double FunctionBlockSize = 32;

        private static readonly Regex AddressPattern = new Regex(@"%[A-Z]+\d+(\.\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private static readonly Regex FunctionBlockPattern = new Regex(@"^%(TM|C|R|DR|FC|HSC|PLS|PWM|SBR|SCH|MSG|PID|FB)(\d+)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public MemoryConsumptionController(ConnectionController connectionController)
        {
            this.ConnectionController = connectionController;
        }

        /// <summary>Gets the connection to the controller.</summary>
        public ConnectionController ConnectionController { get; private set; }

        /// <summary>Gets the state of the application shared by the modules.</summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>Gets the current project.</summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>Gets the program lines used.</summary>
        public int ProgramLinesUsed { get; private set; }

        /// <summary>Gets the program lines left.</summary>
        public int ProgramLinesAvailable { get; private set; }

        /// <summary>Gets the fast memory the periodic task's code takes.</summary>
        public double FastProgramData { get; private set; }

        /// <summary>Gets the fast memory the system configuration takes.</summary>
        public double FastConfigurationSystemData { get; private set; }

        /// <summary>Gets the fast memory left.</summary>
        public double FastDataMemoryAvailable { get; private set; }

        /// <summary>Gets the data memory the code of the other tasks takes.</summary>
        public double ProgramData { get; private set; }

        /// <summary>Gets the data memory the function blocks' configuration takes.</summary>
        public double ObjectsConfiguration { get; private set; }

        /// <summary>Gets the data memory the memory bits and words take.</summary>
        public double SimpleObjects { get; private set; }

        /// <summary>Gets the data memory the display pages take.</summary>
        public double Display { get; private set; }

        /// <summary>Gets the data memory left.</summary>
        public double DataMemoryAvailable { get; private set; }

        /// <summary>Gets the metadata memory.</summary>
        public double Metadata { get; private set; }

        /// <summary>Gets the metadata memory used.</summary>
        public double MetadataUsed { get; private set; }

        /// <summary>Gets the metadata memory left.</summary>
        public double MetadataAvailable { get; private set; }

        /// <summary>
        /// Works out the memory the current program takes; false when it has no instruction to measure.
        /// </summary>
        public bool UpdateMemoryConsumptionValues()
        {
            var program = this.CurrentProject.SoftwareConfiguration;
            var rungs = RungLocation.AllRungs(program).ToList();
            var fastLines = rungs.Where(r => r.SectionRank == RungLocation.PeriodicRank).Sum(r => InstructionLines(r.Rung.IlCode).Count());
            var otherLines = rungs.Where(r => r.SectionRank != RungLocation.PeriodicRank).Sum(r => InstructionLines(r.Rung.IlCode).Count());
            if (fastLines + otherLines == 0)
            {
                return false;
            }

            this.ProgramLinesUsed = fastLines + otherLines;
            this.ProgramLinesAvailable = Math.Max(0, ProgramLinesCapacity - this.ProgramLinesUsed);

            this.FastConfigurationSystemData = FastSystemDataSize;
            this.FastProgramData = fastLines * InstructionSize;
            this.FastDataMemoryAvailable = Math.Max(0, FastMemorySize - this.FastConfigurationSystemData - this.FastProgramData);

            var addresses = rungs.SelectMany(r => AddressPattern.Matches(r.Rung.IlCode ?? string.Empty).Cast<Match>().Select(m => m.Value.ToUpperInvariant())).Distinct().ToList();
            this.ProgramData = otherLines * InstructionSize;
            this.ObjectsConfiguration = addresses.Select(a => FunctionBlockPattern.Match(a)).Where(m => m.Success)
                .Select(m => m.Groups[1].Value.ToUpperInvariant() + m.Groups[2].Value).Distinct().Count() * FunctionBlockSize;
            this.SimpleObjects = SimpleObjectsSize(addresses.Select(PlcAddress.Parse).Where(a => a != null));
            this.Display = 0;
            this.DataMemoryAvailable = Math.Max(0, DataMemorySize - this.ProgramData - this.ObjectsConfiguration - this.SimpleObjects - this.Display);

            this.Metadata = MetadataSize;
            this.MetadataUsed = Math.Min(MetadataSize, MetadataBytes(program, rungs));
            this.MetadataAvailable = this.Metadata - this.MetadataUsed;
            this.RaisePropertyChanged(string.Empty);
            return true;
        }

        /// <summary>
        /// Raises the change of a property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Bytes the memory objects take: the memory words up to the highest used (2 bytes each) and
        /// the memory bits up to the highest used (8 a byte).
        /// </summary>
        public static double SimpleObjectsSize(IEnumerable<PlcAddress> addresses)
        {
            var list = addresses.ToList();
            var words = list.Where(a => a.Kind == "MW").Select(a => a.Index + 1).DefaultIfEmpty(0).Max();
            var bits = list.Where(a => a.Kind == "M").Select(a => a.Index + 1).DefaultIfEmpty(0).Max();
            return (words * 2) + Math.Ceiling(bits / 8.0);
        }

        private static IEnumerable<string> InstructionLines(string ilCode)
        {
            return (ilCode ?? string.Empty).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("(*", StringComparison.Ordinal));
        }

        private static double MetadataBytes(SoftwareConfiguration program, IEnumerable<RungLocation> rungs)
        {
            return program.Symbols.Sum(s => (double)(s.Symbol ?? string.Empty).Length + (s.Comment ?? string.Empty).Length)
                + rungs.Sum(r => (double)(r.Rung.Comment ?? string.Empty).Length + (r.Rung.Name ?? string.Empty).Length);
        }
    }
}
