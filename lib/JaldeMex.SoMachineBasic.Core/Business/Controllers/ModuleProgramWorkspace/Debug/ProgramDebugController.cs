using System;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// The messages of the program check; a message chosen opens its POU and rung in the program workspace.
    /// </summary>
    public class ProgramDebugController : BaseController<ICommonView>
    {
        private DebugMessageViewModel _selectedMessage;

        public ProgramDebugController()
        {
            this.Messages = new ObservableCollection<DebugMessageViewModel>();
            this.DebugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();
            this.DebugMessageService.MessagesChanged += (s, e) => this.OnMessagesCollectionChanged();
            this.DebugMessageService.SelectedMessageChanged += (s, e) => this.OnServiceSelectedMessageChanged();
            this.LoadMessages();
        }

        /// <summary>Gets the messages of the last check.</summary>
        public ObservableCollection<DebugMessageViewModel> Messages { get; private set; }

        /// <summary>Gets the service keeping the messages.</summary>
        public IDebugMessageService DebugMessageService { get; private set; }

        /// <summary>Gets the current project.</summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Gets or sets the message chosen; choosing one opens its place in the program.
        /// </summary>
        public DebugMessageViewModel SelectedMessage
        {
            get
            {
                return this._selectedMessage;
            }

            set
            {
                this._selectedMessage = value;
                this.RaisePropertyChanged("SelectedMessage");
                if (value != null)
                {
                    this.OpenMessagePlace(value);
                }
            }
        }

        /// <summary>
        /// Selects the POU of a message in the program workspace, and its rung.
        /// </summary>
        public void OpenMessagePlace(DebugMessageViewModel message)
        {
            var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            var pouController = workspace.GetPouController(message.MessageBase.Location.Pou.Id);
            if (pouController == null)
            {
                return;
            }

            workspace.SelectPou(pouController, false);
            var ilLadder = pouController as IlLadderController;
            if (ilLadder != null)
            {
                var rung = ilLadder.GetRungController(message.MessageBase.Location.Rung.Id);
                if (rung != null)
                {
                    ilLadder.SelectRung(rung, true, true);
                }
            }
        }

        /// <summary>
        /// Takes the messages of the last check.
        /// </summary>
        protected virtual void OnMessagesCollectionChanged()
        {
            this.LoadMessages();
        }

        /// <summary>
        /// Shows chosen the message the service chose for a rung.
        /// </summary>
        private void OnServiceSelectedMessageChanged()
        {
            this._selectedMessage = this.Messages.FirstOrDefault(m => m.MessageBase == this.DebugMessageService.SelectedMessage);
            this.RaisePropertyChanged("SelectedMessage");
        }

        private void LoadMessages()
        {
            this.Messages.Clear();
            foreach (var message in this.DebugMessageService.AllMessages)
            {
                this.Messages.Add(new DebugMessageViewModel(message));
            }
        }
    }
}
