using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The symbol list view, as its controller reaches it.
    /// </summary>
    public interface ISymbolListView : ICommonView, IProgramDataPropertiesView
    {
        void AskApplyMappingChanges();

        void ShowImportSymbols();

        void ShowExportSymbols();

        void ShowReportSymbols(string file = "");

        void CloseCsvView();

        /// <summary>Asks the file to import, null when none.</summary>
        string GetFilePath();

        /// <summary>Asks the folder to export to, null when none.</summary>
        string GetDirectoryPath();

        /// <summary>Asks the file to save the report to, null when none.</summary>
        string SaveToFilePath();

        void Display(string message, string title, InformationLevel level);

        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);
    }
}
