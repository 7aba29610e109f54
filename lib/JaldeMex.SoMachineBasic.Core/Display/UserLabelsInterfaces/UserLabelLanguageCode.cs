namespace JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces
{
    /// <summary>
    /// Languages into which the user labels of a display application may be translated; the
    /// page list orders its language nodes by this value.
    /// </summary>
    public enum UserLabelLanguageCode
    {
        English = 0,
        French = 1,
        German = 2,
        Spanish = 3,
        Italian = 4,
        Portuguese = 5,
        Chinese = 6,
        Turkish = 7
    }
}
