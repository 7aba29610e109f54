namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// An object of the program workspace's object configuration, as a grid shows it.
    /// </summary>
    public interface IDataConfigurationViewModel
    {
    }
}
