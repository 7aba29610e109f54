using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The program of a project: the POUs of the master task, the periodic (fast) task, the events
    /// and the free POUs (with the fast task's period), the watch lists, and the behaviour of the CPU.
    /// </summary>
    public partial class SoftwareConfiguration : EntityBase
    {
        private int _fastTaskPeriod = 100;

        public SoftwareConfiguration()
        {
            this.MastPous = new ObservableCollection<ProgramOrganizationUnits>();
            this.PeriodicPous = new ObservableCollection<PeriodicPou>();
            this.EventPous = new ObservableCollection<EventPou>();
            this.FreePous = new ObservableCollection<FreePou>();
            this.WatchLists = new ObservableCollection<WatchListEntity>();
            this.Symbols = new ObservableCollection<SymbolEntity>();
            this.Timers = new ObservableCollection<PresetFunctionBlock>();
            this.Counters = new ObservableCollection<PresetFunctionBlock>();
            this.MemoryBits = new ObservableCollection<BaseObject>();
            this.MemoryWords = new ObservableCollection<BaseObject>();
            this.ConstantWords = new ObservableCollection<WordObject>();
            this.FastCounters = new ObservableCollection<PresetFunctionBlock>();
            this.Registers = new ObservableCollection<FunctionBlock>();
            this.Drums = new ObservableCollection<FunctionBlock>();
            this.ShiftBitRegisters = new ObservableCollection<FunctionBlock>();
            this.StepCounters = new ObservableCollection<FunctionBlock>();
            this.Messages = new ObservableCollection<MessageBlock>();
            this.ScheduleBlocks = new ObservableCollection<FunctionBlock>();
            this.MotionTaskTables = new ObservableCollection<PLCObjects.FunctionBlocks.Pto.MotionTaskTable>();
            foreach (var objects in new System.Collections.Specialized.INotifyCollectionChanged[] { this.Timers, this.Counters, this.MemoryBits, this.MemoryWords, this.ConstantWords,
                this.FastCounters, this.Registers, this.Drums, this.ShiftBitRegisters, this.StepCounters, this.Messages, this.ScheduleBlocks, this.MotionTaskTables,
                this.ReadVarBlocks, this.WriteVarBlocks, this.WriteReadVarBlocks, this.SendRecvSmsBlocks, this.Pids }.Concat(this.PtoBlocks.Values))
            {
                objects.CollectionChanged += (s, e) => PLCObjects.BasePlcObject.AttachAll(e.NewItems, this.Symbols);
            }
        }

        /// <summary>
        /// Gets the POUs of the master task (IL/ladder and Grafcet), in order.
        /// </summary>
        public ObservableCollection<ProgramOrganizationUnits> MastPous { get; private set; }

        /// <summary>
        /// Gets the POU of the periodic task (at most one).
        /// </summary>
        public ObservableCollection<PeriodicPou> PeriodicPous { get; private set; }

        /// <summary>
        /// Gets the POUs assigned to events.
        /// </summary>
        public ObservableCollection<EventPou> EventPous { get; private set; }

        /// <summary>
        /// Gets the free POUs.
        /// </summary>
        public ObservableCollection<FreePou> FreePous { get; private set; }

        /// <summary>
        /// Gets the watch lists.
        /// </summary>
        public ObservableCollection<WatchListEntity> WatchLists { get; private set; }

        /// <summary>
        /// Gets the symbols of the objects.
        /// </summary>
        public ObservableCollection<SymbolEntity> Symbols { get; private set; }
        /// Gets the timers (%TM) of the application.
        /// </summary>
        public ObservableCollection<PresetFunctionBlock> Timers { get; private set; }

        /// <summary>
        /// Gets the counters (%C) of the application.
        /// </summary>
        public ObservableCollection<PresetFunctionBlock> Counters { get; private set; }

        /// <summary>
        /// Gets the memory bits (%M) of the application.
        /// </summary>
        public ObservableCollection<BaseObject> MemoryBits { get; private set; }

        /// <summary>
        /// Gets the memory words (%MW) of the application.
        /// </summary>
        public ObservableCollection<BaseObject> MemoryWords { get; private set; }

        /// <summary>
        /// Gets the constant words (%KW) of the application.
        /// </summary>
        public ObservableCollection<WordObject> ConstantWords { get; private set; }

        /// <summary>
        /// Gets the fast counters (%FC) of the application, with their presets as the counters.
        /// </summary>
        public ObservableCollection<PresetFunctionBlock> FastCounters { get; private set; }

        /// <summary>
        /// Gets the registers (%R) of the application.
        /// </summary>
        public ObservableCollection<FunctionBlock> Registers { get; private set; }

        /// <summary>
        /// Gets the drums (%DR) of the application.
        /// </summary>
        public ObservableCollection<FunctionBlock> Drums { get; private set; }

        /// <summary>
        /// Gets the shift bit registers (%SBR) of the application.
        /// </summary>
        public ObservableCollection<FunctionBlock> ShiftBitRegisters { get; private set; }

        /// <summary>
        /// Gets the step counters (%SC) of the application.
        /// </summary>
        public ObservableCollection<FunctionBlock> StepCounters { get; private set; }

        /// <summary>
        /// Gets the message blocks (%MSG) of the application.
        /// </summary>
        public ObservableCollection<MessageBlock> Messages { get; private set; }

        /// <summary>
        /// Gets the schedule blocks (%SCH) of the application.
        /// </summary>
        public ObservableCollection<FunctionBlock> ScheduleBlocks { get; private set; }

        /// <summary>
        /// Gets the motion task tables of the PTO motion blocks.
        /// </summary>
        public ObservableCollection<PLCObjects.FunctionBlocks.Pto.MotionTaskTable> MotionTaskTables { get; private set; }

        /// <summary>
        /// Gets the behaviour of the CPU.
        /// </summary>
        public CpuBehaviorConfiguration CpuBehavior { get; } = new CpuBehaviorConfiguration();

        /// <summary>
        /// Gets or sets the period of the periodic (fast) task, in milliseconds.
        /// </summary>
        public int FastTaskPeriod
        {
            get { return this._fastTaskPeriod; }
            set { this.SetValue(ref this._fastTaskPeriod, value, "FastTaskPeriod"); }
        }

        /// <summary>Gets or sets a value indicating whether the program held no error when the project was exported.</summary>
        public bool IsProgramValid { get; set; }

        /// <summary>Gets or sets a value indicating whether every rung could be written in IL when the project was exported.</summary>
        public bool IsProgramInIl { get; set; }
    }
}
