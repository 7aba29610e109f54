namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The part of the project a sub report prints.
    /// </summary>
    public enum SubReportKind
    {
        /// <summary>A heading over its children.</summary>
        Group,
        ProjectProperties,
        BillOfMaterials,
        HardwareConfiguration,
        Program,
        WatchLists,
        Display
    }
}
