using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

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

        public event EventHandler SelectedMessageChanged;

        /// <summary>Gets the messages of the last check.</summary>
        public IList<ProgramMessage> AllMessages
        {
            get { return this._messages.AsReadOnly(); }
        }

        /// <summary>Gets the message chosen for a rung, or null.</summary>
        public ProgramMessage SelectedMessage { get; private set; }

        /// <summary>
        /// Gets whether the current project's program holds no error, checked as it is now.
        /// </summary>
        public bool IsValidForCompilation
        {
            get
            {
                var project = SoMachineBasicContext.Instance.CurrentProject;
                return project != null && !ProgramValidator.Validate(project.SoftwareConfiguration).Any(IsError);
            }
        }

        /// <summary>
        /// Gets whether every rung of the current project's program has an instruction list whose
        /// lines can all be read (a ladder rung's is written from its elements).
        /// </summary>
        public bool CanConvertAllRungsInIl
        {
            get
            {
                var project = SoMachineBasicContext.Instance.CurrentProject;
                return project != null && RungLocation.AllRungs(project.SoftwareConfiguration).All(l =>
                    (l.Rung.Language == LanguageType.Ladder ? LadderIlConverter.ToIl(l.Rung.LadderEntities) : (l.Rung.IlCode ?? string.Empty).Split('\n').ToList())
                        .All(line => line.Trim().Length == 0 || IlLine.Parse(line).Error == null));
            }
        }

        /// <summary>Gets the errors of the last check.</summary>
        public IEnumerable<ProgramMessage> AllMessagesError
        {
            get { return this._messages.Where(IsError); }
        }

        /// <summary>
        /// Chooses the first message of a rung among those of the last check, the worst first; none when it has none.
        /// </summary>
        public void SelectMessageByRungController(RungController rung)
        {
            this.SelectedMessage = rung == null ? null : this._messages.Where(m => m.Location.Rung == rung.Entity)
                .OrderByDescending(m => IsError(m)).ThenBy(m => m.Line).FirstOrDefault();
            var handler = this.SelectedMessageChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checks the program: keeps its messages, marks the project built at this time and tells the
        /// application the program's status, the worst level of its messages (Ok when none).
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

            var status = this._messages.Any(IsError) ? MessageLevel.Error : this._messages.Select(m => m.Level).Concat(new[] { MessageLevel.Ok }).Max();
            SoMachineBasicContext.Instance.ApplicationContext.RaiseProgramStatusChanged(new ProgramStatusEventArgs(status));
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

        private static bool IsError(ProgramMessage message)
        {
            return message.Level == MessageLevel.Error || message.Level == MessageLevel.SimulationError;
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
