namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The force state of a bit in the controller.
    /// </summary>
    public enum ForceIoEnum
    {
        NotForced,
        ForceZero,
        ForceOne
    }
}
