namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Turns the recording of the edits for undo on and off.
    /// </summary>
    public interface ITransactionManager
    {
        /// <summary>
        /// Gets or sets a value indicating whether the edits are recorded.
        /// </summary>
        bool IsEnable { get; set; }
    }
}
