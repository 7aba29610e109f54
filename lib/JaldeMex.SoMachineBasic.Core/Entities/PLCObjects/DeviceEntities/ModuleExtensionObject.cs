namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// An expansion module on the bus of the controller.
    /// </summary>
    public class ModuleExtensionObject : DeviceObject
    {
        private bool _isOptionnal;

        /// <summary>
        /// Gets or sets a value indicating whether the module is optional: the controller runs without it.
        /// </summary>
        public bool IsOptionnal
        {
            get { return this._isOptionnal; }
            set { this.SetValue(ref this._isOptionnal, value, "IsOptionnal"); }
        }
    }
}
