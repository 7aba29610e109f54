using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published by the page list to import or export the translations of the user labels.
    /// </summary>
    public class TranslationsImportExportRequested : CompositePresentationEvent<TranslationsImportExportRequestedEventArgs>
    {
    }

    /// <summary>
    /// Carries the direction, the file format and the languages of the request.
    /// </summary>
    public class TranslationsImportExportRequestedEventArgs : EventArgs
    {
        public TranslationsImportExportRequestedEventArgs(bool isImport, ImportExportFormat format, UserLabelLanguageCode[] languageCodes)
        {
            this.IsImport = isImport;
            this.Format = format;
            this.LanguageCodes = languageCodes;
        }

        public bool IsImport { get; private set; }

        public ImportExportFormat Format { get; private set; }

        public UserLabelLanguageCode[] LanguageCodes { get; private set; }
    }
}
