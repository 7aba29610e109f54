using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The channels assistant of the Modbus I/O scanner of a serial line: it edits copies of the line's
    /// channels; Cancel puts the line's channels back; the line's Apply stores them.
    /// </summary>
    public class IoScannerChannelsAssistantViewModel
    {
        private readonly SerialLineEntity _serialLine;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoScannerChannelsAssistantViewModel"/> class.
        /// </summary>
        /// <param name="serialLine">The line of the project.</param>
        public IoScannerChannelsAssistantViewModel(SerialLineEntity serialLine)
        {
            this._serialLine = serialLine;
            this.Channels = new ObservableCollection<IoScannerChannelViewModel>();
            this.Reload();
            this.AddChannelCommand = new DelegateCommand(() => this.Channels.Add(new IoScannerChannelViewModel(this.Channels.Count, new IoScannerChannel())), () => true);
            this.CancelChannelsAssistantCommand = new DelegateCommand(this.Reload, () => this.IsChanged);
        }

        /// <summary>Gets the channels, by number.</summary>
        public ObservableCollection<IoScannerChannelViewModel> Channels { get; }

        /// <summary>Gets the command adding a channel.</summary>
        public ICommand AddChannelCommand { get; }

        /// <summary>Gets the command putting the line's channels back.</summary>
        public ICommand CancelChannelsAssistantCommand { get; }

        /// <summary>
        /// Gets a value indicating whether the channels differ from the line's.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return this.Channels.Count != this._serialLine.IoScannerChannels.Count
                       || this.Channels.Zip(this._serialLine.IoScannerChannels, (row, channel) => channel.HasSameValues(row.Channel)).Any(same => !same);
            }
        }

        /// <summary>
        /// Gets a value indicating whether every channel holds values a Modbus slave takes: an address
        /// from 1 to 247, a register from 0 to 65535 and from 1 to 125 registers.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return this.Channels.Select(c => c.Channel).All(c => c.SlaveAddress >= 1 && c.SlaveAddress <= 247
                    && c.Offset >= 0 && c.Offset <= 65535 && c.Length >= 1 && c.Length <= 125 && c.Offset + c.Length <= 65536);
            }
        }

        /// <summary>
        /// Stores the channels in the line.
        /// </summary>
        public void Apply()
        {
            this._serialLine.IoScannerChannels.Clear();
            foreach (var row in this.Channels)
            {
                var channel = new IoScannerChannel();
                channel.CopyValuesFrom(row.Channel);
                this._serialLine.IoScannerChannels.Add(channel);
            }
        }

        private void Reload()
        {
            this.Channels.Clear();
            foreach (var channel in this._serialLine.IoScannerChannels)
            {
                this.Channels.Add(new IoScannerChannelViewModel(this.Channels.Count, channel));
            }
        }
    }
}
