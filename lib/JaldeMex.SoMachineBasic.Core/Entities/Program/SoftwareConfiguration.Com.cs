using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The communication blocks of the application and the SMS tables its SMS blocks share.
    /// </summary>
    public partial class SoftwareConfiguration
    {
        /// <summary>Gets the read variable blocks (%READVAR).</summary>
        public ObservableCollection<FunctionBlock> ReadVarBlocks { get; } = new ObservableCollection<FunctionBlock>();

        /// <summary>Gets the write variable blocks (%WRITEVAR).</summary>
        public ObservableCollection<FunctionBlock> WriteVarBlocks { get; } = new ObservableCollection<FunctionBlock>();

        /// <summary>Gets the write/read variable blocks (%WRITEREADVAR).</summary>
        public ObservableCollection<FunctionBlock> WriteReadVarBlocks { get; } = new ObservableCollection<FunctionBlock>();

        /// <summary>Gets the send/receive SMS blocks (%SENDRECVSMS).</summary>
        public ObservableCollection<FunctionBlock> SendRecvSmsBlocks { get; } = new ObservableCollection<FunctionBlock>();

        /// <summary>Gets the SMS tables.</summary>
        public SmsConfiguration Sms { get; } = new SmsConfiguration();
    }
}
