using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The sub report definitions of the report, in print order.
    /// </summary>
    public class ReportManagerConfiguration
    {
        /// <summary>Id of the project information sub report.</summary>
        public static readonly Guid ProjectPropertiesId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0001");
        /// <summary>Id of the hardware group.</summary>
        public static readonly Guid HardwareId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0002");
        /// <summary>Id of the bill of materials sub report.</summary>
        public static readonly Guid BillOfMaterialsId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0003");
        /// <summary>Id of the hardware configuration sub report.</summary>
        public static readonly Guid HardwareConfigurationId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0004");
        /// <summary>Id of the programming group.</summary>
        public static readonly Guid ProgrammingId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0005");
        /// <summary>Id of the program sub report.</summary>
        public static readonly Guid ProgramId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0006");
        /// <summary>Id of the watch lists sub report.</summary>
        public static readonly Guid WatchListsId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0007");
        /// <summary>Id of the display pages sub report.</summary>
        public static readonly Guid DisplayId = new Guid("6d1d1c1e-0c0a-4f43-9a55-0f7f0a1c0008");

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportManagerConfiguration"/> class.
        /// </summary>
        public ReportManagerConfiguration()
        {
            this.SubReports = new List<SubReport>();
        }

        /// <summary>Gets the top sub reports, in print order.</summary>
        public List<SubReport> SubReports { get; private set; }

        /// <summary>
        /// Returns the definitions of the report: project information, hardware (bill of materials,
        /// configuration with its used-inputs option), programming (program with its instruction
        /// list option, watch lists), the display pages.
        /// </summary>
        public static ReportManagerConfiguration CreateDefault()
        {
            var configuration = new ReportManagerConfiguration();
            configuration.SubReports.Add(new SubReport(ProjectPropertiesId, SubReportKind.ProjectProperties, "Project information"));

            var hardware = new SubReport(HardwareId, SubReportKind.Group, "Hardware") { IsInBom = true };
            hardware.Children.Add(new SubReport(BillOfMaterialsId, SubReportKind.BillOfMaterials, "Bill of materials") { IsInBom = true });
            hardware.Children.Add(new SubReport(HardwareConfigurationId, SubReportKind.HardwareConfiguration, "Hardware configuration")
            {
                DataSelection = new DataSelection { KeyName = "ReportPrintOnlyUsedInputs", UsedOnlyByDefault = false }
            });
            configuration.SubReports.Add(hardware);

            var programming = new SubReport(ProgrammingId, SubReportKind.Group, "Programming");
            programming.Children.Add(new SubReport(ProgramId, SubReportKind.Program, "Program")
            {
                ParameterBool = new ParameterBool { Label = "Rungs", LabelForTrue = "Comments and rungs (ladder or instruction list)", LabelForFalse = "Comments only", DefaultValue = true }
            });
            programming.Children.Add(new SubReport(WatchListsId, SubReportKind.WatchLists, "Watch lists"));
            configuration.SubReports.Add(programming);
            configuration.SubReports.Add(new SubReport(DisplayId, SubReportKind.Display, "Display"));
            return configuration;
        }

        /// <summary>
        /// Returns the definition of a sub report at any depth, or null.
        /// </summary>
        public SubReport Search(Guid id)
        {
            return Search(this.SubReports, id);
        }

        private static SubReport Search(IEnumerable<SubReport> subReports, Guid id)
        {
            foreach (var subReport in subReports)
            {
                if (subReport.Guid == id)
                {
                    return subReport;
                }

                var found = Search(subReport.Children, id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
