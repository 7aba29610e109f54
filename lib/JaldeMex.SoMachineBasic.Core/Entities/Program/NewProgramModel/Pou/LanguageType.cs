namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// The programming languages of a POU.
    /// </summary>
    public enum LanguageType
    {
        LD,
        IL,
        ST,
        FBD,

        Grafcet,

        LanguageIL = IL,
        Ladder = LD,
        Il = IL
    }
}
