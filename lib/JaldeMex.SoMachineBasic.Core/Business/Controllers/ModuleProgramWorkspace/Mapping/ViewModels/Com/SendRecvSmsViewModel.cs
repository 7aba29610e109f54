using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com
{
    /// <summary>
    /// The window that shows the SMS assistant: its view model closes it once applied or cancelled.
    /// </summary>
    public interface IPopupOwner
    {
        /// <summary>Closes the window.</summary>
        void Close();
    }

    /// <summary>
    /// A row of the SMS block grid, and the SMS assistant: the assistant edits a copy of the
    /// project's SMS tables (messages, commands, phone numbers), applied to the project only when valid.
    /// </summary>
    public class SendRecvSmsViewModel : ComFunctionBlockViewModel
    {
        private readonly SmsConfiguration _popup = new SmsConfiguration();
        private IPopupOwner _owner;

        /// <summary>
        /// Initializes a new row on an SMS block of the project.
        /// </summary>
        public SendRecvSmsViewModel(SendRecvSmsBlock source)
            : base(source)
        {
            this._popup.CopyFrom(ProjectSms);
            this.ApplyCommand = new DelegateCommand(this.ApplyCommandExecute, () => true);
            this.CancelCommand = new DelegateCommand(this.CancelCommandExecute, () => true);
            this.InsertLineCommands = new Dictionary<string, ICommand>
            {
                { "Messages", new DelegateCommand(() => this.Messages.Add(new SmsText()), () => true) },
                { "Commands", new DelegateCommand(() => this.Commands.Add(new SmsText()), () => true) },
                { "PhoneNumbers", new DelegateCommand(() => this.PhoneNumbers.Add(new SmsPhoneNumber()), () => true) }
            };
            this.RemoveLineCommands = new Dictionary<string, ICommand>
            {
                { "Messages", new DelegateCommand(() => RemoveLast(this.Messages), () => true) },
                { "Commands", new DelegateCommand(() => RemoveLast(this.Commands), () => true) },
                { "PhoneNumbers", new DelegateCommand(() => RemoveLast(this.PhoneNumbers), () => true) }
            };
        }

        /// <summary>Gets the messages edited in the assistant.</summary>
        public ObservableCollection<SmsText> Messages
        {
            get { return this._popup.Messages; }
        }

        /// <summary>Gets the commands edited in the assistant.</summary>
        public ObservableCollection<SmsText> Commands
        {
            get { return this._popup.Commands; }
        }

        /// <summary>Gets the phone numbers edited in the assistant.</summary>
        public ObservableCollection<SmsPhoneNumber> PhoneNumbers
        {
            get { return this._popup.PhoneNumbers; }
        }

        /// <summary>Gets the commands that add a line at the end of a table (Messages, Commands, PhoneNumbers).</summary>
        public IDictionary<string, ICommand> InsertLineCommands { get; private set; }

        /// <summary>Gets the commands that remove the last line of a table.</summary>
        public IDictionary<string, ICommand> RemoveLineCommands { get; private set; }

        /// <summary>Gets the command that writes the assistant's tables to the project and closes it; tables with a fault stay open.</summary>
        public ICommand ApplyCommand { get; private set; }

        /// <summary>Gets the command that drops the assistant's edits and closes it.</summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>Gets the fault of the assistant's tables, or null.</summary>
        public string PopupError
        {
            get { return this._popup.GetError(); }
        }

        /// <summary>
        /// Gets the fault of the block's values on the project's SMS tables, or null.
        /// </summary>
        public override string Error
        {
            get { return ((SendRecvSmsBlock)this.BaseObject).GetError(SerialLines, ProjectSms); }
        }

        private static SmsConfiguration ProjectSms
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Sms; }
        }

        /// <summary>
        /// Starts the assistant in its window: the tables edited are those of the project.
        /// </summary>
        public void InitializePopup(object owner)
        {
            this._owner = owner as IPopupOwner;
            this.CleanPopupViewModel();
        }

        /// <summary>
        /// Tells whether the assistant holds edits not applied to the project.
        /// </summary>
        public bool CancelCommandCanExecute()
        {
            return !this._popup.HasSameValues(ProjectSms);
        }

        /// <summary>
        /// Brings the assistant's tables back to the project's.
        /// </summary>
        public void CleanPopupViewModel()
        {
            this._popup.CopyFrom(ProjectSms);
            this.RaisePropertyChanged("PopupError");
        }

        private void ApplyCommandExecute()
        {
            if (this.PopupError == null)
            {
                ProjectSms.CopyFrom(this._popup);
                this.RaisePropertyChanged("Dirty");
                this.ClosePopup();
            }
        }

        private void CancelCommandExecute()
        {
            this.CleanPopupViewModel();
            this.ClosePopup();
        }

        private static void RemoveLast<T>(IList<T> lines)
        {
            if (lines.Count > 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }
        }

        private void ClosePopup()
        {
            if (this._owner != null)
            {
                this._owner.Close();
                this._owner = null;
            }
        }
    }
}
