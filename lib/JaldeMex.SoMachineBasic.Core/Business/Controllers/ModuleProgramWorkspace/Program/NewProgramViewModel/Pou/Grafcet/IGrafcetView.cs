namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// A view of a Grafcet POU.
    /// </summary>
    public interface IGrafcetView
    {
        /// <summary>
        /// Gets a value indicating whether the view only draws the Grafcet (an export or a preview), without editing it.
        /// </summary>
        bool DoExport { get; }
    }
}
