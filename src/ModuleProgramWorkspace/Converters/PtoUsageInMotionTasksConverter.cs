/*
 * Builds a tooltip saying that a PTO address is used by a motion task table. The address comes in
 * as the bound value, and the current project's tables are searched through the context service.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class PtoUsageInMotionTasksConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var ptoAddress = value as string;
            // A non-string value gives an empty string.
            if (ptoAddress != null)
            {
                var contextService = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
                foreach (var motionTaskTable in contextService.CurrentProject.SoftwareConfiguration.MotionTaskTables)
                {
                    var motions = motionTaskTable.MotionSteps;
                    // Steps with no PTO are skipped, and the match is an exact, case-sensitive
                    // string comparison.
                    if (motions.Any(motionStep => !string.IsNullOrEmpty(motionStep.Pto) && motionStep.Pto.Equals(ptoAddress)))
                    {
                        // Only the first matching table is named; later tables that also use the
                        // address are not reported.
                        return string.Format(LocalizationResources.tooltipPtoObjectUsedInMotionTable, ptoAddress, ((BasePlcObject)motionTaskTable).Address);
                    }
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
