namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// A command one display view sends to the others through the command event.
    /// </summary>
    public enum SharedCommandType
    {
        AddPageCommand,
        DeletePageCommand,
        RefreshCommand,
        SetupAppCommand,
        ExportPageCommand,
        ImportPageCommand,
        AddPage = AddPageCommand,
        DeletePage = DeletePageCommand,
        RefreshPagesList = RefreshCommand,
        Properties = SetupAppCommand,
        ExportPage = ExportPageCommand,
        ImportPage = ImportPageCommand
    }
}
