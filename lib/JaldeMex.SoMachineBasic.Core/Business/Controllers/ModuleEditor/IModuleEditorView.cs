using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The view of the module editor, as its controllers call it.
    /// </summary>
    public interface IModuleEditorView : ICommonView
    {
        /// <summary>
        /// Shows what a change removes from the configuration and asks whether to go on.
        /// </summary>
        /// <param name="conflictList">The references removed.</param>
        /// <returns>true to go on.</returns>
        bool DisplayConflictList(List<string> conflictList);

        /// <summary>
        /// Tells that a CPU does not take some expansion modules of the configuration.
        /// </summary>
        /// <param name="cpuReference">The CPU.</param>
        /// <param name="uncompatibleExpansions">The modules it does not take.</param>
        void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions);

        /// <summary>
        /// Asks what a replacing device keeps of the one it replaces; throws <see cref="System.OperationCanceledException"/>
        /// when the user cancels the replacement.
        /// </summary>
        /// <param name="conversionType">What can be kept.</param>
        /// <returns>What the user keeps.</returns>
        ConversionType AskKeepConfigurationSymbolAndComment(ConversionType conversionType);

        /// <summary>
        /// Asks whether to replace a module, losing the symbols and comments the new one cannot keep.
        /// </summary>
        /// <param name="sourceModuleRef">The module replaced.</param>
        /// <param name="destModuleRef">The module replacing it.</param>
        /// <returns>true to replace.</returns>
        bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef);

        /// <summary>
        /// Asks whether to replace a module, losing its configuration.
        /// </summary>
        /// <param name="sourceModuleRef">The module replaced.</param>
        /// <param name="destModuleRef">The module replacing it.</param>
        /// <returns>true to replace.</returns>
        bool AskReplaceModuleLoosingConfigurationConfirmation(string sourceModuleRef, string destModuleRef);

        /// <summary>
        /// Asks the user a question.
        /// </summary>
        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);

        /// <summary>
        /// Tells whether the configuration view shown holds changes that can be applied.
        /// </summary>
        bool IsConfigurationApplyable();

        /// <summary>
        /// Asks whether to apply the changes of the configuration view shown, and applies or cancels them.
        /// </summary>
        void AskApplyMappingChanges();
    }
}
