using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A message block (%MSG) of the program: the port of the controller it sends on.
    /// </summary>
    public class MessageBlock : FunctionBlock
    {
        private MessagePortEnum _port;

        /// <summary>
        /// Gets or sets the port the block sends on.
        /// </summary>
        public MessagePortEnum Port
        {
            get { return this._port; }
            set { this.SetValue(ref this._port, value, "Port"); }
        }

        /// <summary>
        /// Gets the parameters shown on the block: the port.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> ParameterNames
        {
            get { return new[] { "Port" }; }
        }
    }
}
