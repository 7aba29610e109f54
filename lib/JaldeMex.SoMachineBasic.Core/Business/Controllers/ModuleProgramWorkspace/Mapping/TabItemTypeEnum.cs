namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// The tabs of the program tree: the application (tasks and POUs) and the toolbox (tools,
    /// objects, function blocks and functions, which the toolbox holds).
    /// </summary>
    public enum TabItemTypeEnum
    {
        Applications,
        Toolbox,

        Application = Applications,
        Function = Toolbox,
        FunctionBlock = Toolbox
    }
}
