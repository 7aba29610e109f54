using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// A part of the display that checks itself and keeps the messages of its checks.
    /// </summary>
    public interface IDisplayValidator
    {
        /// <summary>
        /// Gets the page the validator belongs to, or null.
        /// </summary>
        DisplayPage Page { get; }

        /// <summary>
        /// Gets the validator that holds this one.
        /// </summary>
        IDisplayValidator Parent { get; }

        /// <summary>
        /// Gets the messages of the last check.
        /// </summary>
        List<DisplayMessage> Messages { get; }

        /// <summary>
        /// Adds an information message.
        /// </summary>
        void AddInformation(string message);

        /// <summary>
        /// Adds a warning message.
        /// </summary>
        void AddWarning(string message, bool usePage = true);

        /// <summary>
        /// Adds an error message.
        /// </summary>
        void AddError(string message);
    }
}
