namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The views the program workspace shows.
    /// </summary>
    public enum WorkspaceViewType
    {
        Program,
        Editor,
        Ladder,
        WatchList,
        TaskFast,
        TaskMaster,
        CpuBehaviour,
        Memory,
        RegisterCrossRef
    }
}
