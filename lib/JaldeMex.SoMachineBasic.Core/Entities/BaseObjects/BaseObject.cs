using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects
{
    /// <summary>
    /// An object of the program that a configuration grid lists: an object of the controller's memory
    /// (address, symbol, comment) with its index among the objects of its kind (%TM3 is timer 3).
    /// </summary>
    public class BaseObject : BasePlcObject
    {
    }
}
