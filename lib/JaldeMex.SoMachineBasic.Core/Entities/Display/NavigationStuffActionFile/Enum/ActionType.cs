namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// What an event of a display page does. The files read each kind under several names
    /// (NONE/None/EMPTYACTIONTYPE, NAVIGATION/Navigation/ShowPage, FUNCTION/InvokeFunction); they share one value.
    /// </summary>
    public enum ActionType
    {
        NONE = 0,
        None = NONE,
        EMPTYACTIONTYPE = NONE,
        NAVIGATION = 1,
        Navigation = NAVIGATION,
        ShowPage = NAVIGATION,
        FUNCTION = 2,
        InvokeFunction = FUNCTION,
        AlarmVisu = 3
    }
}
