namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalizationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizationResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all resource lookups.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} - .
        /// </summary>
        public static string PouIndexTemplate {
            get {
                return ResourceManager.GetString("PouIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        public static string PouIndexWithoutNameTemplate {
            get {
                return ResourceManager.GetString("PouIndexWithoutNameTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End of the transition: leads to step {0}..
        /// </summary>
        public static string GrafcetEndTransitionOneTooltip {
            get {
                return ResourceManager.GetString("GrafcetEndTransitionOneTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to End of the transition: leads to steps {0}..
        /// </summary>
        public static string GrafcetEndTransitionMultTooltip {
            get {
                return ResourceManager.GetString("GrafcetEndTransitionMultTooltip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step {0} - .
        /// </summary>
        public static string GrafcetStepIndexTemplate {
            get {
                return ResourceManager.GetString("GrafcetStepIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transitions.
        /// </summary>
        public static string TransitionNodeName {
            get {
                return ResourceManager.GetString("TransitionNodeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add POU.
        /// </summary>
        public static string AddPouMenu {
            get {
                return ResourceManager.GetString("AddPouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add Grafcet POU.
        /// </summary>
        public static string AddGrafcetPouMenu {
            get {
                return ResourceManager.GetString("AddGrafcetPouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert POU.
        /// </summary>
        public static string InsertPouMenu {
            get {
                return ResourceManager.GetString("InsertPouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert Grafcet POU.
        /// </summary>
        public static string InsertGrafcetPouMenu {
            get {
                return ResourceManager.GetString("InsertGrafcetPouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string RenameMenu {
            get {
                return ResourceManager.GetString("RenameMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string CutMenu {
            get {
                return ResourceManager.GetString("CutMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paste above.
        /// </summary>
        public static string PasteAboveMenu {
            get {
                return ResourceManager.GetString("PasteAboveMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add free POU.
        /// </summary>
        public static string AddFreePouMenu {
            get {
                return ResourceManager.GetString("AddFreePouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assign free POU.
        /// </summary>
        public static string AssignFreePouMenu {
            get {
                return ResourceManager.GetString("AssignFreePouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unassign free POU.
        /// </summary>
        public static string UnassignFreePouMenu {
            get {
                return ResourceManager.GetString("UnassignFreePouMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add rung.
        /// </summary>
        public static string AddRungMenu {
            get {
                return ResourceManager.GetString("AddRungMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert rung.
        /// </summary>
        public static string InsertRungMenu {
            get {
                return ResourceManager.GetString("InsertRungMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add rung objects to watch list.
        /// </summary>
        public static string AddRungObjectsToWatchListMenu {
            get {
                return ResourceManager.GetString("AddRungObjectsToWatchListMenu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add watch list.
        /// </summary>
        public static string AddWatchListMenu {
            get {
                return ResourceManager.GetString("AddWatchListMenu", resourceCulture);
            }
        }
    
        /// <summary>
        ///   Looks up a localized string similar to |*.json.
        /// </summary>
        public static string ProjectExtensionFilter {
            get {
                return ResourceManager.GetString("ProjectExtensionFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project could not be opened..
        /// </summary>
        public static string dlgMsgAlreadyOpennedProject {
            get {
                return ResourceManager.GetString("dlgMsgAlreadyOpennedProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string warningMessageTitle {
            get {
                return ResourceManager.GetString("warningMessageTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} configuration.
        /// </summary>
        public static string assistantIWConfiguration {
            get {
                return ResourceManager.GetString("assistantIWConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Filtering.
        /// </summary>
        public static string FilteringUsage {
            get {
                return ResourceManager.GetString("FilteringUsage", resourceCulture);
            }
        }
    

        /// <summary>
        ///   Looks up a localized string similar to R2.
        /// </summary>
        public static string Display_R2_Button {
            get {
                return ResourceManager.GetString("Display_R2_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to R3.
        /// </summary>
        public static string Display_R3_Button {
            get {
                return ResourceManager.GetString("Display_R3_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to R4.
        /// </summary>
        public static string Display_R4_Button {
            get {
                return ResourceManager.GetString("Display_R4_Button", resourceCulture);
            }
        }
    

        /// <summary>
        ///   Looks up a localized string similar to (no ASCII meaning).
        /// </summary>
        public static string AsciiNoMeaningString {
            get {
                return ResourceManager.GetString("AsciiNoMeaningString", resourceCulture);
            }
        }
    

        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string taskReport {
            get {
                return ResourceManager.GetString("taskReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Inches.
        /// </summary>
        public static string ReportUnitInches {
            get {
                return ResourceManager.GetString("ReportUnitInches", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Millimeters.
        /// </summary>
        public static string ReportUnitMillimeters {
            get {
                return ResourceManager.GetString("ReportUnitMillimeters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The sum of two opposite margins must not exceed {0} {1}..
        /// </summary>
        public static string InfoMargin {
            get {
                return ResourceManager.GetString("InfoMargin", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Table of contents.
        /// </summary>
        public static string TOCTitle {
            get {
                return ResourceManager.GetString("TOCTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save file.
        /// </summary>
        public static string ImpossibleSaveFileTitle {
            get {
                return ResourceManager.GetString("ImpossibleSaveFileTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file cannot be saved: it is read-only or open in another program..
        /// </summary>
        public static string ImpossibleSaveFileMessage {
            get {
                return ResourceManager.GetString("ImpossibleSaveFileMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print only the inputs used.
        /// </summary>
        public static string ReportPrintOnlyUsedInputs {
            get {
                return ResourceManager.GetString("ReportPrintOnlyUsedInputs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export to PDF.
        /// </summary>
        public static string ReportExportPdf {
            get {
                return ResourceManager.GetString("ReportExportPdf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string ReportPrint {
            get {
                return ResourceManager.GetString("ReportPrint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Paper.
        /// </summary>
        public static string ReportPaperKind {
            get {
                return ResourceManager.GetString("ReportPaperKind", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string ReportUnit {
            get {
                return ResourceManager.GetString("ReportUnit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Top margin.
        /// </summary>
        public static string ReportMarginTop {
            get {
                return ResourceManager.GetString("ReportMarginTop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bottom margin.
        /// </summary>
        public static string ReportMarginBottom {
            get {
                return ResourceManager.GetString("ReportMarginBottom", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left margin.
        /// </summary>
        public static string ReportMarginLeft {
            get {
                return ResourceManager.GetString("ReportMarginLeft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right margin.
        /// </summary>
        public static string ReportMarginRight {
            get {
                return ResourceManager.GetString("ReportMarginRight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enter a file name..
        /// </summary>
        public static string CsvMissingFilename {
            get {
                return ResourceManager.GetString("CsvMissingFilename", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file name is not valid..
        /// </summary>
        public static string CsvInvalidFilename {
            get {
                return ResourceManager.GetString("CsvInvalidFilename", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file extension must be {0}..
        /// </summary>
        public static string CsvInvalidExtension {
            get {
                return ResourceManager.GetString("CsvInvalidExtension", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file path must be shorter than {0} characters..
        /// </summary>
        public static string CsvTooLongFilepath {
            get {
                return ResourceManager.GetString("CsvTooLongFilepath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose a folder..
        /// </summary>
        public static string CsvMissingFilepath {
            get {
                return ResourceManager.GetString("CsvMissingFilepath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The folder path is not valid..
        /// </summary>
        public static string CsvInvalidFilepath {
            get {
                return ResourceManager.GetString("CsvInvalidFilepath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The folder does not exist..
        /// </summary>
        public static string CsvUnknownPath {
            get {
                return ResourceManager.GetString("CsvUnknownPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The folder path must be shorter than {0} characters..
        /// </summary>
        public static string CsvTooLongPath {
            get {
                return ResourceManager.GetString("CsvTooLongPath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to F1.
        /// </summary>
        public static string Display_F1_Button {
            get {
                return ResourceManager.GetString("Display_F1_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to F2.
        /// </summary>
        public static string Display_F2_Button {
            get {
                return ResourceManager.GetString("Display_F2_Button", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Elements.
        /// </summary>
        public static string DisplayTreeElements {
            get {
                return ResourceManager.GetString("DisplayTreeElements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Multilingual support enabled.
        /// </summary>
        public static string DisplayMultilingualSupportEnabledText {
            get {
                return ResourceManager.GetString("DisplayMultilingualSupportEnabledText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display page.
        /// </summary>
        public static string FilterDisplayPage {
            get {
                return ResourceManager.GetString("FilterDisplayPage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to |*.xml (the page exported as XML).
        /// </summary>
        public static string ExportDisplayPageExtensionFilter {
            get {
                return ResourceManager.GetString("ExportDisplayPageExtensionFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do you want to delete the page {0}?.
        /// </summary>
        public static string DisplayRemovePageConfirmation {
            get {
                return ResourceManager.GetString("DisplayRemovePageConfirmation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The events that navigate to this page will navigate to no page.
        /// </summary>
        public static string DisplayRemovePageAdditionWarningFL5 {
            get {
                return ResourceManager.GetString("DisplayRemovePageAdditionWarningFL5", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The page was exported at the functional level {0}, which the project does not reach..
        /// </summary>
        public static string DisplayImportPageNotSupportedMsg {
            get {
                return ResourceManager.GetString("DisplayImportPageNotSupportedMsg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Import page.
        /// </summary>
        public static string DisplayImportPageNotSupportedTitle {
            get {
                return ResourceManager.GetString("DisplayImportPageNotSupportedTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} is used in the motion task table {1}.
        /// </summary>
        public static string tooltipPtoObjectUsedInMotionTable {
            get {
                return ResourceManager.GetString("tooltipPtoObjectUsedInMotionTable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The functional level does not support these pulse generators; unconfigure them first:{0}
        /// </summary>
        public static string PulseTrainOutputMustBeUnconfigured {
            get {
                return ResourceManager.GetString("PulseTrainOutputMustBeUnconfigured", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PTO {0} cannot be configured: its outputs are used by the CW/CCW mode of PTO {1}.
        /// </summary>
        public static string PtoNotConfigurableBecauseOfCwCcw {
            get {
                return ResourceManager.GetString("PtoNotConfigurableBecauseOfCwCcw", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PTO {0} cannot be configured while HSC1 is a frequency meter.
        /// </summary>
        public static string PtoNotConfigurableBecauseHsc1IsFrequencyMeter {
            get {
                return ResourceManager.GetString("PtoNotConfigurableBecauseHsc1IsFrequencyMeter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PTO {0} cannot be configured while HSC3 is configured.
        /// </summary>
        public static string PtoNotConfigurableBecauseHsc3IsConfigured {
            get {
                return ResourceManager.GetString("PtoNotConfigurableBecauseHsc3IsConfigured", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PTO {0} does not support the CW/CCW output mode.
        /// </summary>
        public static string CwCcwNotSupported {
            get {
                return ResourceManager.GetString("CwCcwNotSupported", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The CW/CCW output mode cannot be configured while PTO {0} is configured.
        /// </summary>
        public static string CwCcwNotConfigurableBecauseOfPto {
            get {
                return ResourceManager.GetString("CwCcwNotConfigurableBecauseOfPto", resourceCulture);
            }
        }
    }
}
