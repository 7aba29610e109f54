using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// A watch list in the monitoring workspace.
    /// </summary>
    public class WatchListViewModel
    {
        public WatchListViewModel(WatchListEntity entity)
        {
            this.Entity = entity;
        }

        /// <summary>
        /// Gets the watch list.
        /// </summary>
        public WatchListEntity Entity { get; private set; }
    }
}
