/*
 * Chooses which DataTemplate WPF shows for a program-tree entry by switching on its
 * ProgramTreeItemType value and returning the matching template property. Every template is a
 * plain auto-property with no default value, so the selector only works once the caller has
 * assigned them, and any property left unset makes SelectTemplate return null for its kinds. Most
 * enum values map one-to-one to their own template, while a few groups share one: three
 * system-word kinds share SystemWordTemplate and eight I/O kinds share IosTemplate. Enum values
 * with no case fall back to NoTemplate, and items that are not a ProgramTreeItemType get null.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// As a DataTemplateSelector subclass, WPF calls SelectTemplate for each item shown by a
    /// control that uses this selector, and the returned template decides how that item is
    /// rendered.
    /// </summary>
    public class MappingGridTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returned only for ProgramTreeItemType.MemoryBit.
        /// </summary>
        public DataTemplate MemoryBitTemplate
        {
            get; set;
        }

        /// <summary>
        /// Returned for ProgramTreeItemType.MemoryByteWorld; the property and enum names differ, so
        /// trace which kind uses it by the case label rather than by the name.
        /// </summary>
        public DataTemplate MemoryObjectsViewTemplate
        {
            get; set;
        }

        /// <summary>
        /// Returned for ProgramTreeItemType.ConstantBitByte.
        /// </summary>
        public DataTemplate ConstantObjectsViewTemplate
        {
            get; set;
        }

        public DataTemplate TimerTemplate
        {
            get; set;
        }

        public DataTemplate CounterTemplate
        {
            get; set;
        }

        public DataTemplate StepCounterTemplate
        {
            get; set;
        }

        public DataTemplate ShiftBitRegisterTemplate
        {
            get; set;
        }

        /// <summary>
        /// Returned for ProgramTreeItemType.Message.
        /// </summary>
        public DataTemplate MsgTemplate
        {
            get; set;
        }

        public DataTemplate DrumTemplate
        {
            get; set;
        }

        public DataTemplate RegisterTemplate
        {
            get; set;
        }

        public DataTemplate FastCounterTemplate
        {
            get; set;
        }

        public DataTemplate PtoTemplate
        {
            get; set;
        }

        public DataTemplate ScheduleBlockTemplate
        {
            get; set;
        }

        /// <summary>
        /// Returned for ProgramTreeItemType.Pids.
        /// </summary>
        public DataTemplate PidTemplate
        {
            get; set;
        }

        /// <summary>
        /// Fallback for any ProgramTreeItemType value that has no case of its own in
        /// SelectTemplate; items of other types never get it and receive null instead.
        /// </summary>
        public DataTemplate NoTemplate
        {
            get; set;
        }

        /// <summary>
        /// Shared by eight kinds: digital and analog inputs and outputs, IoModule and the three
        /// IoModuleMapping kinds, so a change to this template affects all of them.
        /// </summary>
        public DataTemplate IosTemplate
        {
            get; set;
        }

        public DataTemplate HscTemplate
        {
            get; set;
        }

        public DataTemplate SystemBitTemplate
        {
            get; set;
        }

        /// <summary>
        /// Shared by SystemWordByte, InternalBytes and InternalWords.
        /// </summary>
        public DataTemplate SystemWordTemplate
        {
            get; set;
        }

        public DataTemplate GrafcetStepTemplate
        {
            get; set;
        }

        public DataTemplate InputAssemblyTemplate
        {
            get; set;
        }

        public DataTemplate OutputAssemblyTemplate
        {
            get; set;
        }

        public DataTemplate InputRegisterTemplate
        {
            get; set;
        }

        public DataTemplate HoldingRegisterTemplate
        {
            get; set;
        }

        public DataTemplate DigitalInputIoScannerTemplate
        {
            get; set;
        }

        public DataTemplate DigitalOutputIoScannerTemplate
        {
            get; set;
        }

        public DataTemplate RegisterInputIoScannerTemplate
        {
            get; set;
        }

        public DataTemplate RegisterOutputIoScannerTemplate
        {
            get; set;
        }

        /// <summary>
        /// First of the Mc…Pto templates, each returned by its own case; the order of these
        /// declarations differs from the switch order, which has no effect because matching is by
        /// enum value.
        /// </summary>
        public DataTemplate McMotionTaskPtoTemplate
        {
            get; set;
        }

        public DataTemplate McPowerPtoTemplate
        {
            get; set;
        }

        public DataTemplate McMoveRelativePtoTemplate
        {
            get; set;
        }

        public DataTemplate McMoveVelocityPtoTemplate
        {
            get; set;
        }

        public DataTemplate McMoveAbsolutePtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McHomePtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McSetPositionPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McStopPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McHaltPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadActualVelocityPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadActualPositionPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadStsPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadMotionStatePtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadAxisErrorPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McResetPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McTouchProbePtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McAbortTriggerPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McReadParameterPtoTemplate
        {
            get;
            set;
        }

        public DataTemplate McWriteParameterPtoTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Returned for ProgramTreeItemType.MotionTaskTables, the last case before the fallback.
        /// </summary>
        public DataTemplate MotionTaskTablesTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// ReadVarBasic, WriteVarBasic, WriteReadVarBasic, SendRecvMsgBasic and SendRecvSMS each
        /// map to their own template below.
        /// </summary>
        public DataTemplate ReadVarBasicTemplate
        {
            get;
            set;
        }

        public DataTemplate WriteVarBasicTemplate
        {
            get;
            set;
        }

        public DataTemplate WriteReadVarBasicTemplate
        {
            get;
            set;
        }

        public DataTemplate SendRecvMsgBasicTemplate
        {
            get;
            set;
        }

        public DataTemplate SendRecvSMSTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Ignores container, so the choice depends only on the enum value and never on where the
        /// item is displayed. Example: ProgramTreeItemType.InternalWords falls through with
        /// SystemWordByte and InternalBytes and returns SystemWordTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Keeps non-enum items out of the switch; the is test is false for null, so a null
            // item also reaches the final return null.
            if (item is ProgramTreeItemType)
            {
                // The cast cannot throw here because the is test has already matched.
                var programTreeitem = (ProgramTreeItemType)item;

                switch (programTreeitem)
                {
                    case ProgramTreeItemType.MemoryBit:
                        return MemoryBitTemplate;

                    case ProgramTreeItemType.SystemBit:
                        return SystemBitTemplate;

                    // Stacked labels fall through to one return, so these three kinds share
                    // SystemWordTemplate.
                    case ProgramTreeItemType.SystemWordByte:
                    case ProgramTreeItemType.InternalBytes:
                    case ProgramTreeItemType.InternalWords:
                        return SystemWordTemplate;

                    case ProgramTreeItemType.GrafcetSteps:
                        return GrafcetStepTemplate;

                    #region simple objects

                    // Each case below returns directly, so their order does not matter and no kind
                    // can fall into a neighbour's template.
                    case ProgramTreeItemType.MemoryByteWorld:
                        return MemoryObjectsViewTemplate;

                    case ProgramTreeItemType.ConstantBitByte:
                        return ConstantObjectsViewTemplate;

                    // Timer, Counter, FastCounter, Register, Drum, ShiftBitRegister, Message and
                    // StepCounter each get their own template.
                    case ProgramTreeItemType.Timer:
                        return TimerTemplate;

                    case ProgramTreeItemType.Counter:
                        return CounterTemplate;

                    case ProgramTreeItemType.FastCounter:
                        return FastCounterTemplate;

                    case ProgramTreeItemType.Register:
                        return RegisterTemplate;

                    case ProgramTreeItemType.Drum:
                        return DrumTemplate;

                    case ProgramTreeItemType.ShiftBitRegister:
                        return ShiftBitRegisterTemplate;

                    case ProgramTreeItemType.Message:
                        return MsgTemplate;

                    case ProgramTreeItemType.StepCounter:
                        return StepCounterTemplate;

                    // Eight I/O-related kinds share IosTemplate through stacked labels; adding a
                    // label here routes that kind to the same view instead of NoTemplate.
                    case ProgramTreeItemType.InDigital:
                    case ProgramTreeItemType.OutDigital:
                    case ProgramTreeItemType.InAnalog:
                    case ProgramTreeItemType.OutAnalog:
                    case ProgramTreeItemType.IoModule:
                    case ProgramTreeItemType.IoModuleMappingInputBits:
                    case ProgramTreeItemType.IoModuleMappingInputWords:
                    case ProgramTreeItemType.IoModuleMappingOutputWords:
                        return IosTemplate;

                    case ProgramTreeItemType.Hsc:
                        return HscTemplate;

                    case ProgramTreeItemType.Pto:
                        return PtoTemplate;

                    case ProgramTreeItemType.ScheduleBlock:
                        return ScheduleBlockTemplate;

                    case ProgramTreeItemType.Pids:
                        return PidTemplate;

                    case ProgramTreeItemType.AssemblyInput:
                        return InputAssemblyTemplate;

                    case ProgramTreeItemType.AssemblyOutput:
                        return OutputAssemblyTemplate;

                    case ProgramTreeItemType.InputRegister:
                        return InputRegisterTemplate;

                    case ProgramTreeItemType.HoldingRegister:
                        return HoldingRegisterTemplate;

                    case ProgramTreeItemType.DigitalInputIoScanner:
                        return DigitalInputIoScannerTemplate;

                    case ProgramTreeItemType.DigitalOutputIoScanner:
                        return DigitalOutputIoScannerTemplate;

                    case ProgramTreeItemType.RegisterInputIoScanner:
                        return RegisterInputIoScannerTemplate;

                    case ProgramTreeItemType.RegisterOutputIoScanner:
                        return RegisterOutputIoScannerTemplate;

                    // Motion-control kinds, one template per kind; a kind missing from this list
                    // falls to NoTemplate rather than raising an error.
                    case ProgramTreeItemType.McMotionTaskPto:
                        return McMotionTaskPtoTemplate;

                    case ProgramTreeItemType.McPowerPto:
                        return McPowerPtoTemplate;

                    case ProgramTreeItemType.McMoveAbsolutePto:
                        return McMoveAbsolutePtoTemplate;

                    case ProgramTreeItemType.McMoveVelocityPto:
                        return McMoveVelocityPtoTemplate;

                    case ProgramTreeItemType.McMoveRelativePto:
                        return McMoveRelativePtoTemplate;

                    case ProgramTreeItemType.McHomePto:
                        return McHomePtoTemplate;

                    case ProgramTreeItemType.McSetPositionPto:
                        return McSetPositionPtoTemplate;

                    case ProgramTreeItemType.McStopPto:
                         return McStopPtoTemplate;

                    case ProgramTreeItemType.McHaltPto:
                        return McHaltPtoTemplate;

                    case ProgramTreeItemType.McReadActualVelocityPto:
                        return McReadActualVelocityPtoTemplate;

                    case ProgramTreeItemType.McReadActualPositionPto:
                         return McReadActualPositionPtoTemplate;

                    case  ProgramTreeItemType.McReadStsPto:
                        return McReadStsPtoTemplate;
                    
                    case  ProgramTreeItemType.McReadMotionStatePto:
                        return McReadMotionStatePtoTemplate;

                    case ProgramTreeItemType.McReadAxisErrorPto:
                        return McReadAxisErrorPtoTemplate;

                    case ProgramTreeItemType.McResetPto:
                        return McResetPtoTemplate;

                    case ProgramTreeItemType.McTouchProbePto:
                        return McTouchProbePtoTemplate;

                    case ProgramTreeItemType.McAbortTriggerPto:
                         return McAbortTriggerPtoTemplate;

                    case ProgramTreeItemType.McReadParameterPto:
                        return McReadParameterPtoTemplate;

                    case ProgramTreeItemType.McWriteParameterPto:
                        return McWriteParameterPtoTemplate;

                    // Communication kinds, each with a dedicated template.
                    case ProgramTreeItemType.ReadVarBasic:
                        return ReadVarBasicTemplate;

                    case ProgramTreeItemType.WriteVarBasic:
                        return WriteVarBasicTemplate;

                    case ProgramTreeItemType.WriteReadVarBasic:
                        return WriteReadVarBasicTemplate;

                    case ProgramTreeItemType.SendRecvMsgBasic:
                        return SendRecvMsgBasicTemplate;

                    case ProgramTreeItemType.SendRecvSMS:
                        return SendRecvSMSTemplate;

                    case ProgramTreeItemType.MotionTaskTables:
                        return MotionTaskTablesTemplate;

                    #endregion

                    // Catches every enum value without a case, so a known-type item with no
                    // dedicated view still gets NoTemplate rather than null.
                    default:
                        return NoTemplate;
                }
            }

            // Reached only when item is not a ProgramTreeItemType; returning null leaves WPF to
            // its default template lookup.
            return null;
        }
    }
}
