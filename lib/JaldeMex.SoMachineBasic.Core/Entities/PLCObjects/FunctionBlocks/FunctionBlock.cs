using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the object configuration; its kind follows from its address (%TM3 is a timer).
    /// The objects of a kind are of the kind's class (TimerTM...), which names the parameters shown on the block.
    /// </summary>
    public class FunctionBlock : BaseObject, IFunctionBlock
    {
        private static readonly Dictionary<string, ProgramElementTypes> Kinds = new Dictionary<string, ProgramElementTypes>
        {
            { "TM", ProgramElementTypes.Timer },
            { "C", ProgramElementTypes.Counter },
            { "FC", ProgramElementTypes.FastCounter },
            { "HSC", ProgramElementTypes.HighSpeedCounter },
            { "R", ProgramElementTypes.Register },
            { "DR", ProgramElementTypes.Drum },
            { "SBR", ProgramElementTypes.ShiftBitRegister },
            { "SC", ProgramElementTypes.StepCounter },
            { "MSG", ProgramElementTypes.Message },
            { "SCH", ProgramElementTypes.Schedule },
            { "PID", ProgramElementTypes.Pid },
            { "READVAR", ProgramElementTypes.ReadVarbasic },
            { "WRITEVAR", ProgramElementTypes.WriteVarbasic },
            { "WRITEREADVAR", ProgramElementTypes.WriteReadVarbasic },
            { "SENDRECVSMS", ProgramElementTypes.SendRecvSMS },
            { "MCMOTIONTASK", ProgramElementTypes.McMotionTaskPto },
            { "MCPOWER", ProgramElementTypes.McPowerPto },
            { "MCMOVEABS", ProgramElementTypes.McMoveAbsolutePto },
            { "MCHOME", ProgramElementTypes.McHomePto },
            { "MCSETPOS", ProgramElementTypes.McSetPositionPto },
            { "MCSTOP", ProgramElementTypes.McStopPto },
            { "MCHALT", ProgramElementTypes.McHaltPto },
            { "MCREADPOS", ProgramElementTypes.McReadActualPositionPto }
        };

        /// <summary>
        /// Gets the kind of program element of the block, None while its address names no block.
        /// </summary>
        public ProgramElementTypes ProgramElementType
        {
            get
            {
                string prefix;
                int index;
                ProgramElementTypes kind;
                return MappingService.TryParseAddress(this.Address, out prefix, out index) && Kinds.TryGetValue(prefix, out kind)
                    ? kind
                    : ProgramElementTypes.None;
            }
        }

        private FunctionBlockParameterList _parameters;

        /// <summary>
        /// Gets the name of the block's type: its kind of program element.
        /// </summary>
        public string FbTypeId
        {
            get { return this.ProgramElementType.ToString(); }
        }

        /// <summary>
        /// Gets the parameters of the block, on its properties that ParameterNames names.
        /// </summary>
        public FunctionBlockParameterList Parameters
        {
            get { return this._parameters ?? (this._parameters = new FunctionBlockParameterList(this, this.ParameterNames)); }
        }

        IEnumerable<IFunctionBlockElement> IFunctionBlock.Parameters
        {
            get { return this.Parameters; }
        }

        /// <summary>
        /// Gets the names of the properties that are the block's parameters.
        /// </summary>
        protected virtual IEnumerable<string> ParameterNames
        {
            get { return Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// Makes a new object of the class of a kind's objects (a TimerTM for the timers) when it is a T, else a T.
        /// </summary>
        public static T Create<T>(ProgramTreeItemType kind) where T : new()
        {
            Type type;
            return KindClasses.TryGetValue(kind, out type) && typeof(T).IsAssignableFrom(type) ? (T)Activator.CreateInstance(type) : new T();
        }

        private static readonly Dictionary<ProgramTreeItemType, Type> KindClasses = new Dictionary<ProgramTreeItemType, Type>
        {
            { ProgramTreeItemType.Timer, typeof(TimerTM) },
            { ProgramTreeItemType.Counter, typeof(Counter) },
            { ProgramTreeItemType.FastCounter, typeof(FastCounter) },
            { ProgramTreeItemType.Register, typeof(Register) },
            { ProgramTreeItemType.Drum, typeof(Drum) },
            { ProgramTreeItemType.ShiftBitRegister, typeof(ShiftBitRegister) },
            { ProgramTreeItemType.StepCounter, typeof(StepCounter) },
            { ProgramTreeItemType.Message, typeof(MessageBlock) },
            { ProgramTreeItemType.ReadVarBasic, typeof(Com.ReadVarBlock) },
            { ProgramTreeItemType.WriteVarBasic, typeof(Com.WriteVarBlock) },
            { ProgramTreeItemType.WriteReadVarBasic, typeof(Com.WriteReadVarBlock) },
            { ProgramTreeItemType.SendRecvSMS, typeof(Com.SendRecvSmsBlock) },
            { ProgramTreeItemType.McMotionTaskPto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McPowerPto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McMoveAbsolutePto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McHomePto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McSetPositionPto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McStopPto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McHaltPto, typeof(Pto.PtoFunctionBlock) },
            { ProgramTreeItemType.McReadActualPositionPto, typeof(Pto.PtoFunctionBlock) }
        };
    }
}
