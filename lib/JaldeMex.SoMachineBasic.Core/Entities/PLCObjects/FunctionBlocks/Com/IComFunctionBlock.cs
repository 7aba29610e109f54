namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// A communication function block (read or write of a remote device's variables, SMS...): the ladder
    /// shows its parameters as those of any function block, link, id and timeout first.
    /// </summary>
    public interface IComFunctionBlock : IFunctionBlock
    {
    }
}
