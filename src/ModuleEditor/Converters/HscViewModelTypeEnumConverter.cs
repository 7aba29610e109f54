using System;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    /// <summary>
    /// Hsc View Model Type Enum Converter
    /// </summary>
    public class HscViewModelTypeEnumConverter
    {
        /// <summary>
        /// Returns the HscViewModelTypeEnum matching s if possible, otherwise first value of HscViewModelTypeEnum.
        /// </summary>
        /// <param name="s">String to convert</param>
        /// <returns>HscViewModelTypeEnum matching s if possible, otherwise first value of HscViewModelTypeEnum</returns>
        public static HscViewModelTypeEnum GetHscViewModelTypeEnumFromString(string s)
        {
            try
            {
                return EnumLocalizationHelper.GetEnumValueFromLocalizationValue<HscViewModelTypeEnum>(s, Thread.CurrentThread.CurrentCulture);
            }
            catch (Exception)
            {
                return (HscViewModelTypeEnum)0;
            }
        }
    }
}
