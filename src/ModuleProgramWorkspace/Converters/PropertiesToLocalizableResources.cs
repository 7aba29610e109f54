/*
 * Builds the display label for a property of a program tree item from its item type and property
 * name, using strings from the localization resources. Bit items of type I128Bit get the bit label
 * with the property name appended. I130Bit items get one fixed output-bit header. PID items are
 * mapped through a switch to labels of the form "tab / field". Every other combination falls
 * through to an empty string, so callers get text rather than null.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    #region Using directives

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    #endregion

    /// <summary>
    /// Class that contains methods that convert the property name
    /// in object finishing by property to resource string
    /// from ressources file
    /// </summary>
    public class PropertiesToLocalizableResources
    {

        /// <summary>
        /// Convert the propertyName to a localized string
        /// </summary>
        /// <param name="treeItemType">The item type from which is the property</param>
        /// <param name="propertyName">The property to convert</param>
        /// <returns>The string to display</returns>
        public static string ConvertPropertyNameToLocalizableRessources(ProgramTreeItemType treeItemType, string propertyName)
        {
            // The property name is appended straight after the bit label with no separator. For
            // example, a property name "5" gives the lblBit text followed directly by "5". A null
            // property name is formatted by string.Format as empty, so the result is then the bit
            // label alone.
            if (treeItemType == ProgramTreeItemType.I128Bit)
            {
                return string.Format("{0}{1}", LocalizationResources.lblBit, propertyName);
            }
            // For this item type the property name is ignored, so every property of an I130Bit
            // item shares the same label.
            if (treeItemType == ProgramTreeItemType.I130Bit)
            {
                return Resources.LocalizationResources.headerOutputBit;
            }
            // Property names are matched by exact, case-sensitive string comparison. A PID
            // property that matches no case leaves the switch without returning and reaches the
            // empty-string fallback at the end of the method.
            if (treeItemType == ProgramTreeItemType.PIDItem)
            {
                switch (propertyName)
                {
                    // Each PID label starts with the resource of the tab that holds the field,
                    // then " / ", then the field's own label. For example, "PidStates" yields the
                    // tabGeneral text, " / ", and the lblPidStates text.
                    case "PidStates":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabGeneral, Resources.LocalizationResources.lblPidStates);

                    case "WordAddress":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabGeneral, Resources.LocalizationResources.lblWordAddress);

                    case "Measurement":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblMeasure);

                    // Min and max variants share a group label (here lblConversion) and differ
                    // only in the trailing lblMin or lblMax word. The group label and that word
                    // are separated by a space.
                    case "ConversionMinValue":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblConversion, Resources.LocalizationResources.lblMin);

                    case "ConversionMaxValue":
                        return string.Format("{0} / {1}  {2}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblConversion, Resources.LocalizationResources.lblMax);

                    case "FilterValue":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblFilter);

                    // The alarm cases combine lblAuthorize with lblLow or lblHigh. The output
                    // variants further down add lblOutput as a fourth part, giving four resource
                    // strings in one label.
                    case "AlarmLowValue":
                        return string.Format("{0} / {1}  {2}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblAuthorize, Resources.LocalizationResources.lblLow);

                    case "AlarmHighValue":
                        return string.Format("{0} / {1}  {2}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblAuthorize, Resources.LocalizationResources.lblHigh);

                    case "AlarmLowOutput":
                        return string.Format("{0} / {1} {2}  {3}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblAuthorize, Resources.LocalizationResources.lblLow, Resources.LocalizationResources.lblOutput);

                    case "AlarmHighOutput":
                        return string.Format("{0} / {1} {2}  {3}", Resources.LocalizationResources.tabInput, Resources.LocalizationResources.lblAuthorize, Resources.LocalizationResources.lblHigh, Resources.LocalizationResources.lblOutput);

                    case "Setpoint":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabPid, Resources.LocalizationResources.lblSetpoint);

                    case "ProportionalCoefficient":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabPid, Resources.LocalizationResources.lblProportionalCoefficient);

                    case "IntegralActionCoefficient":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabPid, Resources.LocalizationResources.lblIntegralCoefficient);

                    case "DerivativeActionCoefficient":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabPid, Resources.LocalizationResources.lblDerivativeCoefficient);

                    case "SamplingPeriod":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabPid, Resources.LocalizationResources.lblSamplingPeriod);

                    // The measure-range, dynamic-corrector and trigger properties are grouped
                    // under the tabAt tab rather than tabPid.
                    case "MeasureRangeMinValue":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabAt, Resources.LocalizationResources.lblMeasureRange, Resources.LocalizationResources.lblMin);

                    case "MeasureRangeMaxValue":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabAt, Resources.LocalizationResources.lblMeasureRange, Resources.LocalizationResources.lblMax);

                    case "CorrectorDynamicWord":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabAt, Resources.LocalizationResources.lblCorrectorDynamic);

                    case "Trigger":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabAt, Resources.LocalizationResources.lblAtTrigger);

                    case "ActionBit":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblAction);

                    // The three limit properties share the lblLimits group label. The minimum, the
                    // bit and the maximum are told apart only by their final word: lblMin, lblBit
                    // or lblMax.
                    case "MinLimit":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblLimits, Resources.LocalizationResources.lblMin);

                    case "LimitsBit":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblLimits, Resources.LocalizationResources.lblBit);

                    case "MaxLimit":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblLimits, Resources.LocalizationResources.lblMax);

                    // Manual mode has both a bit property and an output property. Both start with
                    // lblManualMode and end with lblBit or lblOutput respectively.
                    case "ManualModeBit":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblManualMode, Resources.LocalizationResources.lblBit);

                    case "ManualModeOutput":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblManualMode, Resources.LocalizationResources.lblOutput);

                    case "AnalogOutput":
                        return string.Format("{0} / {1}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblOutputAnalog);

                    // Both PWM properties start with lblOutputPwm. The period adds lblPeriod01s as
                    // its last part, and the output bit adds lblOutput.
                    case "PwmPeriod":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblOutputPwm, Resources.LocalizationResources.lblPeriod01s);

                    case "PwmOutputBit":
                        return string.Format("{0} / {1} {2}", Resources.LocalizationResources.tabOutput, Resources.LocalizationResources.lblOutputPwm, Resources.LocalizationResources.lblOutput);
                }
            }

            // This is reached for item types other than the three handled above, and for PID
            // property names with no matching case. In both situations the result is an empty
            // string rather than null.
            return string.Empty;
        }
    }
}
