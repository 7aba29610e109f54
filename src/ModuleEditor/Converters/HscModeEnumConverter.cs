using System;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    /// <summary>
    /// Reads a high-speed counter's mode from its localized text.
    /// </summary>
    public class HscModeEnumConverter
    {
        /// <summary>
        /// Gets the mode shown as a text, the first mode for an unknown text.
        /// </summary>
        public static HscModeEnum GetHscModeEnumFromString(string s)
        {
            try
            {
                return EnumLocalizationHelper.GetEnumValueFromLocalizationValue<HscModeEnum>(s, Thread.CurrentThread.CurrentCulture);
            }
            catch (Exception)
            {
                return (HscModeEnum)0;
            }
        }
    }
}
