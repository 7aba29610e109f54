namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService
{
    /// <summary>
    /// What a copy, a cut or a paste works on.
    /// </summary>
    public enum CopyType
    {
        None,
        Rung,
        Rungs,
        Pou,
        Pous
    }
}
