namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.PlcBehavior
{
    /// <summary>
    /// Why a functional level is not available for the project's CPU.
    /// </summary>
    public enum FunctionnalLevelUnavailabilityEnum
    {
        None,
        InvalidFunctionalLevel,
        HSCSourceNotAvailable
    }
}
