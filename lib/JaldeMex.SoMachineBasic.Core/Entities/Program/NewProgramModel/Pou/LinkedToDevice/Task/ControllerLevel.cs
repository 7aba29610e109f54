namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.LinkedToDevice.Task
{
    /// <summary>
    /// The functional level of the controller the project is for; Grafcet POUs need ExpertIndustrial.
    /// </summary>
    public enum ControllerLevel
    {
        Basic,
        Standard,
        Expert,
        ExpertIndustrial
    }
}
