namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The controller's own device and its technical configuration.
    /// </summary>
    public class Cpu : DeviceObject
    {
        public Cpu()
        {
            this.TechnicalConfiguration = new TechnicalConfiguration();
        }

        public TechnicalConfiguration TechnicalConfiguration { get; private set; }
    }
}
