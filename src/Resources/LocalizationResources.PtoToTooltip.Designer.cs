namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
        public static string PtoFastStopDecelerationLabel {
            get {
                return ResourceManager.GetString("PtoFastStopDecelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoFastStopDecelerationToolTip {
            get {
                return ResourceManager.GetString("PtoFastStopDecelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoFirstPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoFirstPositionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHighVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoHighVelocityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHomeModeHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoHomeModeHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHomeModeLongReference {
            get {
                return ResourceManager.GetString("PtoHomeModeLongReference", resourceCulture);
            }
        }
        
        public static string PtoHomeModePositionSetting {
            get {
                return ResourceManager.GetString("PtoHomeModePositionSetting", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceNoReversal {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceNoReversal", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceReversal {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceReversal", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceWithZPhase {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceWithZPhase", resourceCulture);
            }
        }
        
        public static string PtoJerkRatioHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoJerkRatioHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoLastPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoLastPositionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoLowVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoLowVelocityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxAcceleration {
            get {
                return ResourceManager.GetString("PtoMaxAcceleration", resourceCulture);
            }
        }
        
        public static string PtoMaxAccelerationLabel {
            get {
                return ResourceManager.GetString("PtoMaxAccelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoMaxAccelerationToolTip {
            get {
                return ResourceManager.GetString("PtoMaxAccelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxDeceleration {
            get {
                return ResourceManager.GetString("PtoMaxDeceleration", resourceCulture);
            }
        }
        
        public static string PtoMaxDecelerationLabel {
            get {
                return ResourceManager.GetString("PtoMaxDecelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoMaxDecelerationToolTip {
            get {
                return ResourceManager.GetString("PtoMaxDecelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxVelocity {
            get {
                return ResourceManager.GetString("PtoMaxVelocity", resourceCulture);
            }
        }
        
        public static string PtoMaxVelocityLabel {
            get {
                return ResourceManager.GetString("PtoMaxVelocityLabel", resourceCulture);
            }
        }
        
        public static string PtoMotionTaskTableHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoMotionTaskTableHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoMotionTaskTableNone {
            get {
                return ResourceManager.GetString("PtoMotionTaskTableNone", resourceCulture);
            }
        }
        
        public static string PtoMultiStepChartWarning {
            get {
                return ResourceManager.GetString("PtoMultiStepChartWarning", resourceCulture);
            }
        }
        
        public static string PtoOffsetHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoOffsetHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoOutputModeClockWiseCounterClockWise {
            get {
                return ResourceManager.GetString("PtoOutputModeClockWiseCounterClockWise", resourceCulture);
            }
        }
        
        public static string PtoOutputModePulseDirection {
            get {
                return ResourceManager.GetString("PtoOutputModePulseDirection", resourceCulture);
            }
        }
        
        public static string PtoParameterActualVelocity {
            get {
                return ResourceManager.GetString("PtoParameterActualVelocity", resourceCulture);
            }
        }
        
        public static string PtoParameterCommandedPosition {
            get {
                return ResourceManager.GetString("PtoParameterCommandedPosition", resourceCulture);
            }
        }
        
        public static string PtoParameterCommandedVelocity {
            get {
                return ResourceManager.GetString("PtoParameterCommandedVelocity", resourceCulture);
            }
        }
        
        public static string PtoParameterDelay {
            get {
                return ResourceManager.GetString("PtoParameterDelay", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableDirNeg {
            get {
                return ResourceManager.GetString("PtoParameterEnableDirNeg", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableDirPos {
            get {
                return ResourceManager.GetString("PtoParameterEnableDirPos", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableLimitNeg {
            get {
                return ResourceManager.GetString("PtoParameterEnableLimitNeg", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableLimitPos {
            get {
                return ResourceManager.GetString("PtoParameterEnableLimitPos", resourceCulture);
            }
        }
        
        public static string PtoParameterMaxAccelerationAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxAccelerationAppl", resourceCulture);
            }
        }
        
        public static string PtoParameterMaxDecelerationAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxDecelerationAppl", resourceCulture);
            }
        }
        
        public static string PtoParameterMaxVelocityAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxVelocityAppl", resourceCulture);
            }
        }
        
        public static string PtoParameterNumberHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoParameterNumberHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoParameterSWLimitNeg {
            get {
                return ResourceManager.GetString("PtoParameterSWLimitNeg", resourceCulture);
            }
        }
        
        public static string PtoParameterSWLimitPos {
            get {
                return ResourceManager.GetString("PtoParameterSWLimitPos", resourceCulture);
            }
        }
        
        public static string PtoParameterValueHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoParameterValueHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoPositionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoRefInputNormallyClosed {
            get {
                return ResourceManager.GetString("PtoRefInputNormallyClosed", resourceCulture);
            }
        }
        
        public static string PtoRefInputNormallyOpen {
            get {
                return ResourceManager.GetString("PtoRefInputNormallyOpen", resourceCulture);
            }
        }
        
        public static string PtoRefInputType {
            get {
                return ResourceManager.GetString("PtoRefInputType", resourceCulture);
            }
        }
        
        public static string PtoStartStepHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoStartStepHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoStartVelocity {
            get {
                return ResourceManager.GetString("PtoStartVelocity", resourceCulture);
            }
        }
        
        public static string PtoStartVelocityLabel {
            get {
                return ResourceManager.GetString("PtoStartVelocityLabel", resourceCulture);
            }
        }
        
        public static string PtoStopVelocity {
            get {
                return ResourceManager.GetString("PtoStopVelocity", resourceCulture);
            }
        }
        
        public static string PtoStopVelocityLabel {
            get {
                return ResourceManager.GetString("PtoStopVelocityLabel", resourceCulture);
            }
        }
        
        public static string PtoSwHighLimit {
            get {
                return ResourceManager.GetString("PtoSwHighLimit", resourceCulture);
            }
        }
        
        public static string PtoSwHighLimitLabel {
            get {
                return ResourceManager.GetString("PtoSwHighLimitLabel", resourceCulture);
            }
        }
        
        public static string PtoSwLimitsArea {
            get {
                return ResourceManager.GetString("PtoSwLimitsArea", resourceCulture);
            }
        }
        
        public static string PtoSwLowLimit {
            get {
                return ResourceManager.GetString("PtoSwLowLimit", resourceCulture);
            }
        }
        
        public static string PtoSwLowLimitLabel {
            get {
                return ResourceManager.GetString("PtoSwLowLimitLabel", resourceCulture);
            }
        }
        
        public static string PtoVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoVelocityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PulseGeneratorAssistantTitle {
            get {
                return ResourceManager.GetString("PulseGeneratorAssistantTitle", resourceCulture);
            }
        }
        
        public static string PulseToolTip {
            get {
                return ResourceManager.GetString("PulseToolTip", resourceCulture);
            }
        }
        
        public static string QuestionMessageTitle {
            get {
                return ResourceManager.GetString("QuestionMessageTitle", resourceCulture);
            }
        }
        
        public static string r1NTCAssistant {
            get {
                return ResourceManager.GetString("r1NTCAssistant", resourceCulture);
            }
        }
        
        public static string r2NTCAssistant {
            get {
                return ResourceManager.GetString("r2NTCAssistant", resourceCulture);
            }
        }
        
        public static string readVarBasicToolTip {
            get {
                return ResourceManager.GetString("readVarBasicToolTip", resourceCulture);
            }
        }
        
        public static string RefreshDevicesTooltip {
            get {
                return ResourceManager.GetString("RefreshDevicesTooltip", resourceCulture);
            }
        }
        
        public static string RegisterToolTip {
            get {
                return ResourceManager.GetString("RegisterToolTip", resourceCulture);
            }
        }
        
        public static string RemoteAddressHintText {
            get {
                return ResourceManager.GetString("RemoteAddressHintText", resourceCulture);
            }
        }
        
        public static string RemoteLookupTitle {
            get {
                return ResourceManager.GetString("RemoteLookupTitle", resourceCulture);
            }
        }
        
        public static string ReplaceModulePopupMessage {
            get {
                return ResourceManager.GetString("ReplaceModulePopupMessage", resourceCulture);
            }
        }
        
        public static string ReportHeader {
            get {
                return ResourceManager.GetString("ReportHeader", resourceCulture);
            }
        }
        
        public static string ReportPrint {
            get {
                return ResourceManager.GetString("ReportPrint", resourceCulture);
            }
        }
        
        public static string ReportSave {
            get {
                return ResourceManager.GetString("ReportSave", resourceCulture);
            }
        }
        
        public static string ResetMemoriesCheckBoxContent {
            get {
                return ResourceManager.GetString("ResetMemoriesCheckBoxContent", resourceCulture);
            }
        }
        
        public static string ResetMemoriesOptionNotAvailable {
            get {
                return ResourceManager.GetString("ResetMemoriesOptionNotAvailable", resourceCulture);
            }
        }
        
        public static string rungNameHintTextInEditor {
            get {
                return ResourceManager.GetString("rungNameHintTextInEditor", resourceCulture);
            }
        }
        
        public static string SavePendingChangeQuestionMsg {
            get {
                return ResourceManager.GetString("SavePendingChangeQuestionMsg", resourceCulture);
            }
        }
        
        public static string SavePendingChangeQuestionTitle {
            get {
                return ResourceManager.GetString("SavePendingChangeQuestionTitle", resourceCulture);
            }
        }
        
        public static string searchSymbolizedAddress {
            get {
                return ResourceManager.GetString("searchSymbolizedAddress", resourceCulture);
            }
        }
        
        public static string searchSymbolizedSymbol {
            get {
                return ResourceManager.GetString("searchSymbolizedSymbol", resourceCulture);
            }
        }
        
        public static string SelectAFile {
            get {
                return ResourceManager.GetString("SelectAFile", resourceCulture);
            }
        }
        
        public static string SelectAFolder {
            get {
                return ResourceManager.GetString("SelectAFolder", resourceCulture);
            }
        }
        
        public static string SelectedControllerTitle {
            get {
                return ResourceManager.GetString("SelectedControllerTitle", resourceCulture);
            }
        }
        
        public static string sendRecvMsgBasicToolTip {
            get {
                return ResourceManager.GetString("sendRecvMsgBasicToolTip", resourceCulture);
            }
        }
        
        public static string sendRecvSMSToolTip {
            get {
                return ResourceManager.GetString("sendRecvSMSToolTip", resourceCulture);
            }
        }
        
        public static string SerialLineConfigurationNoDevice {
            get {
                return ResourceManager.GetString("SerialLineConfigurationNoDevice", resourceCulture);
            }
        }
        
        public static string SetPointButtonText {
            get {
                return ResourceManager.GetString("SetPointButtonText", resourceCulture);
            }
        }
        
        public static string settingsLadderColumnCount {
            get {
                return ResourceManager.GetString("settingsLadderColumnCount", resourceCulture);
            }
        }
        
        public static string settingsLadderEmptyShortcutSet {
            get {
                return ResourceManager.GetString("settingsLadderEmptyShortcutSet", resourceCulture);
            }
        }
        
        public static string settingsLadderGridLineStylesText {
            get {
                return ResourceManager.GetString("settingsLadderGridLineStylesText", resourceCulture);
            }
        }
        
        public static string settingsLadderShortcutSetText {
            get {
                return ResourceManager.GetString("settingsLadderShortcutSetText", resourceCulture);
            }
        }
        
        public static string settingsLadderShortcutSetTooltip {
            get {
                return ResourceManager.GetString("settingsLadderShortcutSetTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_KeepSelectedTool {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_KeepSelectedTool", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_KeepSelectedToolTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_KeepSelectedToolTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_ResetPointer {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_ResetPointer", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_ResetPointerTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_ResetPointerTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelectionText {
            get {
                return ResourceManager.GetString("settingsLadderToolSelectionText", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelectionTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelectionTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderUseOnlySymbolsText {
            get {
                return ResourceManager.GetString("settingsLadderUseOnlySymbolsText", resourceCulture);
            }
        }
        
        public static string SetupApplication {
            get {
                return ResourceManager.GetString("SetupApplication", resourceCulture);
            }
        }
        
        public static string ShiftBitRegisterToolTip {
            get {
                return ResourceManager.GetString("ShiftBitRegisterToolTip", resourceCulture);
            }
        }
        
        public static string smsConfiguration {
            get {
                return ResourceManager.GetString("smsConfiguration", resourceCulture);
            }
        }
        
        public static string smsInsertLine {
            get {
                return ResourceManager.GetString("smsInsertLine", resourceCulture);
            }
        }
        
        public static string smsRemoveLine {
            get {
                return ResourceManager.GetString("smsRemoveLine", resourceCulture);
            }
        }
        
        public static string smsToolTipNotValid {
            get {
                return ResourceManager.GetString("smsToolTipNotValid", resourceCulture);
            }
        }
        
        public static string SrNumberTemplate {
            get {
                return ResourceManager.GetString("SrNumberTemplate", resourceCulture);
            }
        }
        
        public static string startTracingWatchList {
            get {
                return ResourceManager.GetString("startTracingWatchList", resourceCulture);
            }
        }
        
        public static string StepCounterToolTip {
            get {
                return ResourceManager.GetString("StepCounterToolTip", resourceCulture);
            }
        }
        
        public static string StepWithColon {
            get {
                return ResourceManager.GetString("StepWithColon", resourceCulture);
            }
        }
        
        public static string StructuredTextLanguage {
            get {
                return ResourceManager.GetString("StructuredTextLanguage", resourceCulture);
            }
        }
        
        public static string SuppliedAmpsHeader {
            get {
                return ResourceManager.GetString("SuppliedAmpsHeader", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string SymbolAlreadyExistingError {
            get {
                return ResourceManager.GetString("SymbolAlreadyExistingError", resourceCulture);
            }
        }
        
        public static string t1NTCAssistant {
            get {
                return ResourceManager.GetString("t1NTCAssistant", resourceCulture);
            }
        }
        
        public static string t2NTCAssistant {
            get {
                return ResourceManager.GetString("t2NTCAssistant", resourceCulture);
            }
        }
        
        public static string tabAt {
            get {
                return ResourceManager.GetString("tabAt", resourceCulture);
            }
        }
        
        public static string tabCommands {
            get {
                return ResourceManager.GetString("tabCommands", resourceCulture);
            }
        }
        
        public static string tabGeneral {
            get {
                return ResourceManager.GetString("tabGeneral", resourceCulture);
            }
        }
        
        public static string tabInput {
            get {
                return ResourceManager.GetString("tabInput", resourceCulture);
            }
        }
        
        public static string tableLineMoveDown {
            get {
                return ResourceManager.GetString("tableLineMoveDown", resourceCulture);
            }
        }
        
        public static string tableLineMoveUp {
            get {
                return ResourceManager.GetString("tableLineMoveUp", resourceCulture);
            }
        }
        
        public static string tabMessages {
            get {
                return ResourceManager.GetString("tabMessages", resourceCulture);
            }
        }
        
        public static string tabOutput {
            get {
                return ResourceManager.GetString("tabOutput", resourceCulture);
            }
        }
        
        public static string tabPhoneNumbers {
            get {
                return ResourceManager.GetString("tabPhoneNumbers", resourceCulture);
            }
        }
        
        public static string tabPid {
            get {
                return ResourceManager.GetString("tabPid", resourceCulture);
            }
        }
        
        public static string tbkNoSuggestion {
            get {
                return ResourceManager.GetString("tbkNoSuggestion", resourceCulture);
            }
        }
        
        public static string templatesContextMenuCopyRung {
            get {
                return ResourceManager.GetString("templatesContextMenuCopyRung", resourceCulture);
            }
        }
        
        public static string TemplateTypeBarGraph {
            get {
                return ResourceManager.GetString("TemplateTypeBarGraph", resourceCulture);
            }
        }
        
        public static string TemplateTypeControlTableMono {
            get {
                return ResourceManager.GetString("TemplateTypeControlTableMono", resourceCulture);
            }
        }
        
        public static string TemplateTypeCtrlTable {
            get {
                return ResourceManager.GetString("TemplateTypeCtrlTable", resourceCulture);
            }
        }
        
        public static string TemplateTypeDoubleBarGraph {
            get {
                return ResourceManager.GetString("TemplateTypeDoubleBarGraph", resourceCulture);
            }
        }
        
        public static string TemplateTypeEmptyPage {
            get {
                return ResourceManager.GetString("TemplateTypeEmptyPage", resourceCulture);
            }
        }
        
        public static string TemplateTypeEmptyTemplate {
            get {
                return ResourceManager.GetString("TemplateTypeEmptyTemplate", resourceCulture);
            }
        }
        
        public static string TemplateTypeMenu {
            get {
                return ResourceManager.GetString("TemplateTypeMenu", resourceCulture);
            }
        }
        
        public static string TemplateTypeMonitor {
            get {
                return ResourceManager.GetString("TemplateTypeMonitor", resourceCulture);
            }
        }
        
        public static string TemplateTypeVuMeter {
            get {
                return ResourceManager.GetString("TemplateTypeVuMeter", resourceCulture);
            }
        }
        
        public static string TempVariableName {
            get {
                return ResourceManager.GetString("TempVariableName", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextOff {
            get {
                return ResourceManager.GetString("TextOff", resourceCulture);
            }
        }
        
        public static string TextOn {
            get {
                return ResourceManager.GetString("TextOn", resourceCulture);
            }
        }
        
        public static string TextOnWithColon {
            get {
                return ResourceManager.GetString("TextOnWithColon", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string thresholdAlreadyUsed {
            get {
                return ResourceManager.GetString("thresholdAlreadyUsed", resourceCulture);
            }
        }
        
        public static string TimeBase10Sec {
            get {
                return ResourceManager.GetString("TimeBase10Sec", resourceCulture);
            }
        }
        
        public static string TimeBase1Sec {
            get {
                return ResourceManager.GetString("TimeBase1Sec", resourceCulture);
            }
        }
        
        public static string TimeBase20Sec {
            get {
                return ResourceManager.GetString("TimeBase20Sec", resourceCulture);
            }
        }
        
        public static string TimeBase5Sec {
            get {
                return ResourceManager.GetString("TimeBase5Sec", resourceCulture);
            }
        }
        
        public static string timeBaseWatchList {
            get {
                return ResourceManager.GetString("timeBaseWatchList", resourceCulture);
            }
        }
        
        public static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }
        
        public static string TimeFormat_H12M {
            get {
                return ResourceManager.GetString("TimeFormat_H12M", resourceCulture);
            }
        }
        
        public static string TimeFormat_H12MS {
            get {
                return ResourceManager.GetString("TimeFormat_H12MS", resourceCulture);
            }
        }
        
        public static string TimeFormat_H24M {
            get {
                return ResourceManager.GetString("TimeFormat_H24M", resourceCulture);
            }
        }
        
        public static string TimeFormat_H24MS {
            get {
                return ResourceManager.GetString("TimeFormat_H24MS", resourceCulture);
            }
        }
        
        public static string TimeFormat_N_A {
            get {
                return ResourceManager.GetString("TimeFormat_N_A", resourceCulture);
            }
        }
        
        public static string TimerToolTip {
            get {
                return ResourceManager.GetString("TimerToolTip", resourceCulture);
            }
        }
        
        public static string TitleAppSuperiorToCatalog {
            get {
                return ResourceManager.GetString("TitleAppSuperiorToCatalog", resourceCulture);
            }
        }
        
        public static string titleCompilationFailed {
            get {
                return ResourceManager.GetString("titleCompilationFailed", resourceCulture);
            }
        }
        
        public static string titleDeviceDescription {
            get {
                return ResourceManager.GetString("titleDeviceDescription", resourceCulture);
            }
        }
        
        public static string titleMTGraphicalView {
            get {
                return ResourceManager.GetString("titleMTGraphicalView", resourceCulture);
            }
        }
        
        public static string titleMTStepsDefinition {
            get {
                return ResourceManager.GetString("titleMTStepsDefinition", resourceCulture);
            }
        }
        
        public static string TitlePcIdenticalToPlc {
            get {
                return ResourceManager.GetString("TitlePcIdenticalToPlc", resourceCulture);
            }
        }
        
        public static string titlePLCApplicationNotFullySynchronized {
            get {
                return ResourceManager.GetString("titlePLCApplicationNotFullySynchronized", resourceCulture);
            }
        }
        
        public static string titlePLCApplicationNotSynchronized {
            get {
                return ResourceManager.GetString("titlePLCApplicationNotSynchronized", resourceCulture);
            }
        }
        
        public static string titlePLCHardwareCompatible {
            get {
                return ResourceManager.GetString("titlePLCHardwareCompatible", resourceCulture);
            }
        }
        
        public static string titlePLCHardwareNotCompatible {
            get {
                return ResourceManager.GetString("titlePLCHardwareNotCompatible", resourceCulture);
            }
        }
        
        public static string titleUploadForbiddenExternalApp {
            get {
                return ResourceManager.GetString("titleUploadForbiddenExternalApp", resourceCulture);
            }
        }
        
        public static string tlpBackupCsv {
            get {
                return ResourceManager.GetString("tlpBackupCsv", resourceCulture);
            }
        }
        
        public static string tlpDeltaModeCsv {
            get {
                return ResourceManager.GetString("tlpDeltaModeCsv", resourceCulture);
            }
        }
        
        public static string tlpExportDirectoryCsv {
            get {
                return ResourceManager.GetString("tlpExportDirectoryCsv", resourceCulture);
            }
        }
        
        public static string tlpExportFileCsv {
            get {
                return ResourceManager.GetString("tlpExportFileCsv", resourceCulture);
            }
        }
        
        public static string tlpFullModeCsv {
            get {
                return ResourceManager.GetString("tlpFullModeCsv", resourceCulture);
            }
        }
        
        public static string tlpImportFilePathCsv {
            get {
                return ResourceManager.GetString("tlpImportFilePathCsv", resourceCulture);
            }
        }
        
        public static string tltCurrentProjectNotSavedCsv {
            get {
                return ResourceManager.GetString("tltCurrentProjectNotSavedCsv", resourceCulture);
            }
        }
        
        public static string tMaxNTCAssistant {
            get {
                return ResourceManager.GetString("tMaxNTCAssistant", resourceCulture);
            }
        }
        
        public static string TMH2GDBmissingTitleInf3 {
            get {
                return ResourceManager.GetString("TMH2GDBmissingTitleInf3", resourceCulture);
            }
        }
        
        public static string tMinNTCAssistant {
            get {
                return ResourceManager.GetString("tMinNTCAssistant", resourceCulture);
            }
        }
        
        public static string tooltipAbortTriggerPto {
            get {
                return ResourceManager.GetString("tooltipAbortTriggerPto", resourceCulture);
            }
        }
        
        public static string ToolTipAcc {
            get {
                return ResourceManager.GetString("ToolTipAcc", resourceCulture);
            }
        }
        
        public static string tooltipAddRung {
            get {
                return ResourceManager.GetString("tooltipAddRung", resourceCulture);
            }
        }
        
        public static string TooltipAddRungOnlineFLRestriction {
            get {
                return ResourceManager.GetString("TooltipAddRungOnlineFLRestriction", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_DirectCoil {
            get {
                return ResourceManager.GetString("tooltipAmerican_DirectCoil", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_FallingEdgeContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_FallingEdgeContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_Jump {
            get {
                return ResourceManager.GetString("tooltipAmerican_Jump", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_NormallyCloseContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_NormallyCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_NormallyOpenContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_NormallyOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_Return {
            get {
                return ResourceManager.GetString("tooltipAmerican_Return", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_RisingEdgeContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_RisingEdgeContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_ApplicationInstruction {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_ApplicationInstruction", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_CloseBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_CloseBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_CloseContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_CloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteFreeDrawing {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteFreeDrawing", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DrawHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DrawHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DrawVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DrawVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FallingPulseOpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FallingPulseOpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FallingPulseOpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FallingPulseOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FreeDrawing {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FreeDrawing", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_OpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_OpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_OpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_OpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_ReverseOperationResult {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_ReverseOperationResult", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_RisingPulseOpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_RisingPulseOpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_RisingPulseOpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_RisingPulseOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_ConnectionLineMode {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_ConnectionLineMode", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_DeleteLineMode {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_DeleteLineMode", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseCoil {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseCoil", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseContactOr {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseContactOr", resourceCulture);
            }
        }
    }
}
