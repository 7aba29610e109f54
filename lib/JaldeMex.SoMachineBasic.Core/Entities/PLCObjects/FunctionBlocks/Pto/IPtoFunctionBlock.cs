namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A function block of a pulse train output (a motion block): the ladder shows its parameters as
    /// those of any function block, its axis first.
    /// </summary>
    public interface IPtoFunctionBlock : IFunctionBlock
    {
    }
}
