namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A device of the configuration, known by its catalog reference.
    /// </summary>
    public abstract class DeviceObject : EntityBase
    {
        private string _reference;
        private string _name;

        /// <summary>
        /// Gets or sets the catalog reference.
        /// </summary>
        public string Reference
        {
            get { return this._reference; }
            set { this.SetValue(ref this._reference, value, "Reference"); }
        }

        /// <summary>
        /// Gets or sets the name given by the user.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }
    }
}
