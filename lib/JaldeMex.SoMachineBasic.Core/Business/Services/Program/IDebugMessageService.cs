using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The messages of the program check and which of them are shown.
    /// </summary>
    public interface IDebugMessageService
    {
        /// <summary>Occurs when the kind of messages shown changes.</summary>
        event EventHandler<DebugMessageActivationEventArgs> OnDebugMessageActivated;

        /// <summary>Occurs when a caller stops or allows again the ordering of the messages.</summary>
        event EventHandler<DebugMessageOrderingEventArgs> OnDebugMessageActivationOrdered;

        /// <summary>Occurs when the messages must be sorted again.</summary>
        event EventHandler<DebugMessageReorderingEventArgs> OnDebugMessageReordered;

        /// <summary>Occurs when the program has been checked again.</summary>
        event EventHandler MessagesChanged;

        /// <summary>Occurs when a message is chosen for a rung.</summary>
        event EventHandler SelectedMessageChanged;

        /// <summary>Gets the messages of the last check.</summary>
        IList<ProgramMessage> AllMessages { get; }

        /// <summary>Gets the message chosen for a rung, or null.</summary>
        ProgramMessage SelectedMessage { get; }

        /// <summary>Gets whether the current project's program holds no error, as it is now.</summary>
        bool IsValidForCompilation { get; }

        /// <summary>Gets whether every rung of the current project's program has an instruction list that can be read.</summary>
        bool CanConvertAllRungsInIl { get; }

        /// <summary>Chooses the first message of a rung (the worst first), or none.</summary>
        void SelectMessageByRungController(RungController rung);

        /// <summary>Gets the errors of the last check.</summary>
        IEnumerable<ProgramMessage> AllMessagesError { get; }

        /// <summary>Checks the program of a project (its build) and keeps the messages.</summary>
        void CheckProgram(SoMachineBasicProject project);

        /// <summary>Shows every message.</summary>
        void ActivateEverything();

        /// <summary>Shows the warnings.</summary>
        void ActivateWarningMessage();

        /// <summary>Shows the errors.</summary>
        void ActivateErrorMessage();

        /// <summary>Shows neither errors nor warnings.</summary>
        void DesactivateEverything();

        /// <summary>Stops the ordering of the messages for a caller.</summary>
        void DeactivateOrdering(object locker);

        /// <summary>Allows again the ordering of the messages for a caller.</summary>
        void ActivateOrdering(object locker);

        /// <summary>Asks the messages to be sorted again.</summary>
        void Reorder();
    }
}
