namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An object of the controller's memory (a bit, a word, a step...).
    /// </summary>
    public abstract class BasePlcObject : EntityBase
    {
    }
}
