using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// An action of the memory management: what it does and on what.
    /// </summary>
    public class MemoryAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryAction"/> class.
        /// </summary>
        public MemoryAction(MemoryActionTypeEnum action, MemoryOptionTypeEnum option)
        {
            this.Action = action;
            this.Option = option;
        }

        /// <summary>Gets what the action does.</summary>
        public MemoryActionTypeEnum Action { get; private set; }

        /// <summary>Gets what the action works on.</summary>
        public MemoryOptionTypeEnum Option { get; private set; }
    }
}
