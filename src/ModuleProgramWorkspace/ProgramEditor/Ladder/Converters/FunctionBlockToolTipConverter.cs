/*
 * Supplies the tooltip text for a ladder function block from its ProgramElementTypes value. Listed
 * types map to localized strings in LocalizationResources. Every other enum value falls back to
 * ProgramElementTypeFormatter.ToString, and non-enum input gives an empty string. Only the forward
 * direction is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class FunctionBlockToolTipConverter : IValueConverter
    {
        /// <summary>
        /// The parameter and culture arguments are ignored; only the value decides the result.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and values of other types skip the switch and end at the empty string below.
            if (value is ProgramElementTypes)
            {
                var programElementTypes = (ProgramElementTypes)value;
                // Each case returns at once, so nothing falls through. A new block type needs its
                // own case here and a matching resource entry to get a dedicated tooltip.
                switch (programElementTypes)
                {
                    // The timer, counter, register, message, pulse, generator and drum blocks each
                    // map to a resource with the same base name and a ToolTip suffix.
                    case ProgramElementTypes.Timer:
                        return LocalizationResources.TimerToolTip;
                    case ProgramElementTypes.Counter:
                        return LocalizationResources.CounterToolTip;
                    case ProgramElementTypes.StepCounter:
                        return LocalizationResources.StepCounterToolTip;
                    case ProgramElementTypes.FastCounter:
                        return LocalizationResources.FastCounterToolTip;
                    case ProgramElementTypes.HighSpeedCounter:
                        return LocalizationResources.HighSpeedCounterToolTip;
                    case ProgramElementTypes.Register:
                        return LocalizationResources.RegisterToolTip;
                    case ProgramElementTypes.ShiftBitRegister:
                        return LocalizationResources.ShiftBitRegisterToolTip;
                    case ProgramElementTypes.Message:
                        return LocalizationResources.MessageToolTip;
                    case ProgramElementTypes.Pulse:
                        return LocalizationResources.PulseToolTip;
                    // ModuleOfPulse is the one case here whose resource name differs from its enum
                    // name; it reads ModulationPulseToolTip.
                    case ProgramElementTypes.ModuleOfPulse:
                        return LocalizationResources.ModulationPulseToolTip;
                    case ProgramElementTypes.FrequencyGenerator:
                        return LocalizationResources.FrequencyGeneratorToolTip;
                    case ProgramElementTypes.Drum:
                        return LocalizationResources.DrumToolTip;
                    // The motion-control PTO blocks, from here through McWriteParameterPto, map to
                    // resources spelled with a lowercase Tooltip suffix, so these names must be
                    // matched exactly.
                    case ProgramElementTypes.McMotionTaskPto:
                        return LocalizationResources.McMotionTaskPtoTooltip;
                    case ProgramElementTypes.McPowerPto:
                        return LocalizationResources.McPowerPtoTooltip;
                    case ProgramElementTypes.McMoveVelocityPto:
                        return LocalizationResources.McMoveVelocityPtoTooltip;
                    case ProgramElementTypes.McMoveRelativePto:
                        return LocalizationResources.McMoveRelativePtoTooltip;
                    case ProgramElementTypes.McMoveAbsolutePto:
                        return LocalizationResources.McMoveAbsolutePtoTooltip;
                    case ProgramElementTypes.McHomePto:
                        return LocalizationResources.McHomePtoTooltip;
                    case ProgramElementTypes.McSetPositionPto:
                        return LocalizationResources.McSetPositionPtoTooltip;
                    case ProgramElementTypes.McStopPto:
                        return LocalizationResources.McStopPtoTooltip;
                    case ProgramElementTypes.McHaltPto:
                        return LocalizationResources.McHaltPtoTooltip;
                    case ProgramElementTypes.McReadActualVelocityPto:
                        return LocalizationResources.McReadActualVelocityPtoTooltip;
                    case ProgramElementTypes.McReadActualPositionPto:
                        return LocalizationResources.McReadActualPositionPtoTooltip;
                    case ProgramElementTypes.McReadStsPto:
                        return LocalizationResources.McReadStsPtoTooltip;
                    case ProgramElementTypes.McReadMotionStatePto:
                        return LocalizationResources.McReadMotionStatePtoTooltip;
                    case ProgramElementTypes.McReadAxisErrorPto:
                        return LocalizationResources.McReadAxisErrorPtoTooltip;
                    case ProgramElementTypes.McResetPto:
                        return LocalizationResources.McResetPtoTooltip;
                    case ProgramElementTypes.McTouchProbePto:
                        return LocalizationResources.McTouchProbePtoTooltip;
                    case ProgramElementTypes.McAbortTriggerPto:
                        return LocalizationResources.McAbortTriggerPtoTooltip;
                    case ProgramElementTypes.McReadParameterPto:
                        return LocalizationResources.McReadParameterPtoTooltip;
                    case ProgramElementTypes.McWriteParameterPto:
                        return LocalizationResources.McWriteParameterPtoTooltip;
                    // The variable and message exchange blocks use resource names that start in
                    // lowercase, such as readVarBasicToolTip and sendRecvSMSToolTip.
                    case ProgramElementTypes.ReadVarbasic:
                        return LocalizationResources.readVarBasicToolTip;
                    case ProgramElementTypes.WriteVarbasic:
                        return LocalizationResources.writeVarBasicToolTip;
                    case ProgramElementTypes.WriteReadVarbasic:
                        return LocalizationResources.writeReadVarBasicToolTip;
                    case ProgramElementTypes.SendRecvMsgBasic:
                        return LocalizationResources.sendRecvMsgBasicToolTip;
                    case ProgramElementTypes.SendRecvSMS:
                        return LocalizationResources.sendRecvSMSToolTip;
                    default:
                        // Types without a case still get text: the string the formatter produces
                        // for the type, instead of a localized description.
                        return ProgramElementTypeFormatter.ToString(programElementTypes);
                }
            }
            // Reached only when the value is not a ProgramElementTypes.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported and throws NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
