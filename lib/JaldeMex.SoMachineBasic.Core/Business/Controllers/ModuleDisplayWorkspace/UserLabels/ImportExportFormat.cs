namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// File format of an import or export of the user label translations.
    /// </summary>
    public enum ImportExportFormat
    {
        Xml,
        Xls
    }
}
