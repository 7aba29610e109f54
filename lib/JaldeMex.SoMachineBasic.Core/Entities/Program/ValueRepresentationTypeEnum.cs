namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The part of an object's value that a column shows (its inputs or its outputs), and the types a
    /// watched value can be shown as.
    /// </summary>
    public enum ValueRepresentationTypeEnum
    {
        Inputs = 1,
        Outputs = 2,
        Boolean,
        Time,
        Byte,
        SInt,
        DInt,
        Real,
        LReal
    }
}
