namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// An object that subscribes to events of longer-lived objects and lets them go when dropped.
    /// </summary>
    public interface IReleaseEvent
    {
        /// <summary>
        /// Unsubscribes every event the object subscribed to.
        /// </summary>
        void UnsubscribeEvent();
    }
}
