namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A Grafcet step bit of the controller (%X and its index), defined when a step of the program has its number.
    /// </summary>
    public class GrafcetStep : BasePlcObject
    {
        private bool _defined;

        public int Index { get; set; }

        public bool Defined
        {
            get { return this._defined; }
            set { this.SetValue(ref this._defined, value, "Defined"); }
        }
    }
}
