namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row of a configuration grid: an edited copy of an object of the project, which it keeps.
    /// </summary>
    /// <typeparam name="T">The type of the object.</typeparam>
    public interface IDataObjectViewModel<out T>
    {
        /// <summary>
        /// Gets the object of the project the row edits.
        /// </summary>
        T BaseObject { get; }
    }
}
