using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A row of the I/O scanner's channels: the channel's number and its assistant.
    /// </summary>
    public class IoScannerChannelViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IoScannerChannelViewModel"/> class.
        /// </summary>
        public IoScannerChannelViewModel(int channelId, IoScannerChannel channel)
        {
            this.ChannelId = channelId;
            this.ChannelAdvancedAssistantViewModel = new IoScannerChannelAdvancedAssistantViewModel(channel);
        }

        /// <summary>Gets the number of the channel: its place in the list.</summary>
        public int ChannelId { get; }

        /// <summary>Gets the assistant, which holds the channel's edited values.</summary>
        public IoScannerChannelAdvancedAssistantViewModel ChannelAdvancedAssistantViewModel { get; }

        /// <summary>Gets the channel's edited values.</summary>
        public IoScannerChannel Channel
        {
            get { return this.ChannelAdvancedAssistantViewModel.Channel; }
        }
    }
}
