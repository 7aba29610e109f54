using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Keeps the messages of the last program check and tells the views which of them to show.
    /// </summary>
    public class DebugMessageService : IDebugMessageService
    {
        private List<ProgramMessage> _messages = new List<ProgramMessage>();

        public event EventHandler<DebugMessageActivationEventArgs> OnDebugMessageActivated;

        public event EventHandler<DebugMessageOrderingEventArgs> OnDebugMessageActivationOrdered;

        public event EventHandler<DebugMessageReorderingEventArgs> OnDebugMessageReordered;

        public event EventHandler MessagesChanged;

        /// <summary>Gets the messages of the last check.</summary>
        public IList<ProgramMessage> AllMessages
        {
            get { return this._messages.AsReadOnly(); }
        }

        /// <summary>Gets the errors of the last check.</summary>
        public IEnumerable<ProgramMessage> AllMessagesError
        {
            get { return this._messages.Where(m => m.Level == MessageLevel.Error || m.Level == MessageLevel.SimulationError); }
        }

        /// <summary>
        /// Checks the program: keeps its messages and marks the project built at this time.
        /// </summary>
        public void CheckProgram(SoMachineBasicProject project)
        {
            this._messages = ProgramValidator.Validate(project.SoftwareConfiguration);
            project.IsBuilt = true;
            project.LastBuildDateTime = DateTime.Now;
            var handler = this.MessagesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void ActivateEverything()
        {
            this.Activate(DebugMessageType.All);
        }

        public void ActivateWarningMessage()
        {
            this.Activate(DebugMessageType.Warning);
        }

        public void ActivateErrorMessage()
        {
            this.Activate(DebugMessageType.Error);
        }

        public void DesactivateEverything()
        {
            this.Activate(DebugMessageType.None);
        }

        public void DeactivateOrdering(object locker)
        {
            var handler = this.OnDebugMessageActivationOrdered;
            if (handler != null)
            {
                handler(this, new DebugMessageOrderingEventArgs(locker, false));
            }
        }

        public void ActivateOrdering(object locker)
        {
            var handler = this.OnDebugMessageActivationOrdered;
            if (handler != null)
            {
                handler(this, new DebugMessageOrderingEventArgs(locker, true));
            }
        }

        public void Reorder()
        {
            var handler = this.OnDebugMessageReordered;
            if (handler != null)
            {
                handler(this, new DebugMessageReorderingEventArgs());
            }
        }

        private void Activate(DebugMessageType type)
        {
            var handler = this.OnDebugMessageActivated;
            if (handler != null)
            {
                handler(this, new DebugMessageActivationEventArgs(type));
            }
        }
    }
}
