namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A cartridge placed in a slot of the CPU.
    /// </summary>
    public class CartridgeObject : ControllerBaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CartridgeObject"/> class.
        /// </summary>
        public CartridgeObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CartridgeObject"/> class of a reference.
        /// </summary>
        /// <param name="reference">The catalog reference.</param>
        public CartridgeObject(string reference)
        {
            this.Reference = reference;
        }
    }
}
