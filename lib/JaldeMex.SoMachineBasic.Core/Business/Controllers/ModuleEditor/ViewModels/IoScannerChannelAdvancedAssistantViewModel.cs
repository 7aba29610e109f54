using System;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The advanced assistant of an I/O scanner channel: it edits a copy of the channel; Cancel puts back
    /// the values kept in <see cref="ViewModelBase"/> when the assistant opened.
    /// </summary>
    public class IoScannerChannelAdvancedAssistantViewModel : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IoScannerChannelAdvancedAssistantViewModel"/> class.
        /// </summary>
        /// <param name="channel">The channel whose values the assistant edits.</param>
        public IoScannerChannelAdvancedAssistantViewModel(IoScannerChannel channel)
        {
            this.Channel = new IoScannerChannel();
            this.Channel.CopyValuesFrom(channel);
            this.CancelChannelAdvancedAssistantCommand = new DelegateCommand(
                () => this.Channel.CopyValuesFrom(this.ViewModelBase.Channel),
                () => this.ViewModelBase != null && !this.ViewModelBase.Channel.HasSameValues(this.Channel));
        }

        /// <summary>Gets the channel values edited.</summary>
        public IoScannerChannel Channel { get; }

        /// <summary>Gets or sets the values kept when the assistant opened.</summary>
        public IoScannerChannelAdvancedAssistantViewModel ViewModelBase { get; set; }

        /// <summary>Gets the command putting back the values kept when the assistant opened.</summary>
        public ICommand CancelChannelAdvancedAssistantCommand { get; }

        /// <summary>
        /// Makes a copy of the values edited.
        /// </summary>
        public object Clone()
        {
            return new IoScannerChannelAdvancedAssistantViewModel(this.Channel);
        }
    }
}
