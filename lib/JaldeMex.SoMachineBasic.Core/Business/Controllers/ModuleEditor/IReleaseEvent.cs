namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// A configuration controller that listens to events and stops when the editor leaves it.
    /// </summary>
    public interface IReleaseEvent
    {
        /// <summary>
        /// Stops listening to the events.
        /// </summary>
        void UnsubscribeEvent();
    }
}
