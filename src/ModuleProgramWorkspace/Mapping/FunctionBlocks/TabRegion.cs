namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// The tabs of the PID assistant, in their order; each validates its values when it is left.
    /// </summary>
    public enum TabRegion
    {
        Settings,
        Input,
        Pid,
        AutoTune,
        Output
    }
}
