namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The part of an object's value that a column shows: its inputs or its outputs.
    /// </summary>
    public enum ValueRepresentationTypeEnum
    {
        Inputs = 1,
        Outputs = 2
    }
}
