namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// The function an event invokes on a variable (SET and Set are one function).
    /// </summary>
    public enum FunctionType
    {
        Clear = 0,
        SET = 1,
        Set = SET,
        FORCE = 2,
        UNFORCE = 3,
        TOGGLE = 4,
        INCREMENT = 5,
        ComputeMinMax = 6,
        BarGraphMaxMin = 7,
        LowerThan = 8
    }
}
