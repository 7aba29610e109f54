namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    public partial class LocalizationResources {
        
        public static string lblUploadPCPLCAllowed {
            get {
                return ResourceManager.GetString("lblUploadPCPLCAllowed", resourceCulture);
            }
        }
        
        public static string lblUseAs {
            get {
                return ResourceManager.GetString("lblUseAs", resourceCulture);
            }
        }
        
        public static string lblUsed {
            get {
                return ResourceManager.GetString("lblUsed", resourceCulture);
            }
        }
        
        public static string lblValue {
            get {
                return ResourceManager.GetString("lblValue", resourceCulture);
            }
        }
        
        public static string lblViewAndDownload {
            get {
                return ResourceManager.GetString("lblViewAndDownload", resourceCulture);
            }
        }
        
        public static string lblWarningParametersLost {
            get {
                return ResourceManager.GetString("lblWarningParametersLost", resourceCulture);
            }
        }
        
        public static string lblWatchdog {
            get {
                return ResourceManager.GetString("lblWatchdog", resourceCulture);
            }
        }
        
        public static string lblWatchdogPeriod {
            get {
                return ResourceManager.GetString("lblWatchdogPeriod", resourceCulture);
            }
        }
        
        public static string lblWordAddress {
            get {
                return ResourceManager.GetString("lblWordAddress", resourceCulture);
            }
        }
        
        public static string lblWriteParameterPto {
            get {
                return ResourceManager.GetString("lblWriteParameterPto", resourceCulture);
            }
        }
        
        public static string lblWriteReadVarBasic {
            get {
                return ResourceManager.GetString("lblWriteReadVarBasic", resourceCulture);
            }
        }
        
        public static string lblWriteVarBasic {
            get {
                return ResourceManager.GetString("lblWriteVarBasic", resourceCulture);
            }
        }
        
        public static string lblWrongPassword {
            get {
                return ResourceManager.GetString("lblWrongPassword", resourceCulture);
            }
        }
        
        public static string lblYes {
            get {
                return ResourceManager.GetString("lblYes", resourceCulture);
            }
        }
        
        public static string lblZoomIn {
            get {
                return ResourceManager.GetString("lblZoomIn", resourceCulture);
            }
        }
        
        public static string lblZoomOut {
            get {
                return ResourceManager.GetString("lblZoomOut", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string libraryHeader {
            get {
                return ResourceManager.GetString("libraryHeader", resourceCulture);
            }
        }
        
        public static string LocalDevicesTitle {
            get {
                return ResourceManager.GetString("LocalDevicesTitle", resourceCulture);
            }
        }
        
        public static string LogicSyncState {
            get {
                return ResourceManager.GetString("LogicSyncState", resourceCulture);
            }
        }
        
        public static string LowCostRungLoading {
            get {
                return ResourceManager.GetString("LowCostRungLoading", resourceCulture);
            }
        }
        
        public static string MainControllerHeader {
            get {
                return ResourceManager.GetString("MainControllerHeader", resourceCulture);
            }
        }
        
        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        public static string MaxWithColon {
            get {
                return ResourceManager.GetString("MaxWithColon", resourceCulture);
            }
        }
        
        public static string McAbortTriggerPtoTooltip {
            get {
                return ResourceManager.GetString("McAbortTriggerPtoTooltip", resourceCulture);
            }
        }
        
        public static string McHaltPtoTooltip {
            get {
                return ResourceManager.GetString("McHaltPtoTooltip", resourceCulture);
            }
        }
        
        public static string McHomePtoTooltip {
            get {
                return ResourceManager.GetString("McHomePtoTooltip", resourceCulture);
            }
        }
        
        public static string McMotionTaskPtoTooltip {
            get {
                return ResourceManager.GetString("McMotionTaskPtoTooltip", resourceCulture);
            }
        }
        
        public static string McMoveAbsolutePtoTooltip {
            get {
                return ResourceManager.GetString("McMoveAbsolutePtoTooltip", resourceCulture);
            }
        }
        
        public static string McMoveRelativePtoTooltip {
            get {
                return ResourceManager.GetString("McMoveRelativePtoTooltip", resourceCulture);
            }
        }
        
        public static string McMoveVelocityPtoTooltip {
            get {
                return ResourceManager.GetString("McMoveVelocityPtoTooltip", resourceCulture);
            }
        }
        
        public static string McPowerPtoTooltip {
            get {
                return ResourceManager.GetString("McPowerPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadActualPositionPtoTooltip {
            get {
                return ResourceManager.GetString("McReadActualPositionPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadActualVelocityPtoTooltip {
            get {
                return ResourceManager.GetString("McReadActualVelocityPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadAxisErrorPtoTooltip {
            get {
                return ResourceManager.GetString("McReadAxisErrorPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadMotionStatePtoTooltip {
            get {
                return ResourceManager.GetString("McReadMotionStatePtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadParameterPtoTooltip {
            get {
                return ResourceManager.GetString("McReadParameterPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadStsPtoTooltip {
            get {
                return ResourceManager.GetString("McReadStsPtoTooltip", resourceCulture);
            }
        }
        
        public static string McResetPtoTooltip {
            get {
                return ResourceManager.GetString("McResetPtoTooltip", resourceCulture);
            }
        }
        
        public static string McSetPositionPtoTooltip {
            get {
                return ResourceManager.GetString("McSetPositionPtoTooltip", resourceCulture);
            }
        }
        
        public static string McStopPtoTooltip {
            get {
                return ResourceManager.GetString("McStopPtoTooltip", resourceCulture);
            }
        }
        
        public static string McTouchProbePtoTooltip {
            get {
                return ResourceManager.GetString("McTouchProbePtoTooltip", resourceCulture);
            }
        }
        
        public static string McWriteParameterPtoTooltip {
            get {
                return ResourceManager.GetString("McWriteParameterPtoTooltip", resourceCulture);
            }
        }
        
        public static string MeasureButtonText {
            get {
                return ResourceManager.GetString("MeasureButtonText", resourceCulture);
            }
        }
        
        public static string MemoryBitVariable {
            get {
                return ResourceManager.GetString("MemoryBitVariable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionDataMemAvail {
            get {
                return ResourceManager.GetString("MemoryConsumptionDataMemAvail", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionDisplay {
            get {
                return ResourceManager.GetString("MemoryConsumptionDisplay", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionErrorsOrNeedCompilation {
            get {
                return ResourceManager.GetString("MemoryConsumptionErrorsOrNeedCompilation", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastMemory {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastMemory", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastProgramData {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastProgramData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastSystemData {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastSystemData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionLines {
            get {
                return ResourceManager.GetString("MemoryConsumptionLines", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMainMemory {
            get {
                return ResourceManager.GetString("MemoryConsumptionMainMemory", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadata {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadata", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataAvailable {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataAvailable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataToolTip {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataToolTip", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataUsed {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataUsed", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNotUpToDate {
            get {
                return ResourceManager.GetString("MemoryConsumptionNotUpToDate", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLines {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLines", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLinesAvailable {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLinesAvailable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLinesUsed {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLinesUsed", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionObjectsConfiguration {
            get {
                return ResourceManager.GetString("MemoryConsumptionObjectsConfiguration", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionProgramData {
            get {
                return ResourceManager.GetString("MemoryConsumptionProgramData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionSimpleObjects {
            get {
                return ResourceManager.GetString("MemoryConsumptionSimpleObjects", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionSimpleObjectsToolTip {
            get {
                return ResourceManager.GetString("MemoryConsumptionSimpleObjectsToolTip", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionUnit {
            get {
                return ResourceManager.GetString("MemoryConsumptionUnit", resourceCulture);
            }
        }
        
        public static string MemoryType {
            get {
                return ResourceManager.GetString("MemoryType", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_KW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_KW", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_M {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_M", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_MD {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_MD", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_MW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_MW", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_S {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_S", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_SW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_SW", resourceCulture);
            }
        }
        
        public static string MemoryVariable {
            get {
                return ResourceManager.GetString("MemoryVariable", resourceCulture);
            }
        }
        
        public static string menuFREQGEN {
            get {
                return ResourceManager.GetString("menuFREQGEN", resourceCulture);
            }
        }
        
        public static string menuItemCrossRef {
            get {
                return ResourceManager.GetString("menuItemCrossRef", resourceCulture);
            }
        }
        
        public static string menuItemNumeric {
            get {
                return ResourceManager.GetString("menuItemNumeric", resourceCulture);
            }
        }
        
        public static string menuItemTextual {
            get {
                return ResourceManager.GetString("menuItemTextual", resourceCulture);
            }
        }
        
        public static string menuPLS {
            get {
                return ResourceManager.GetString("menuPLS", resourceCulture);
            }
        }
        
        public static string MessageMaintainModeNotApplied {
            get {
                return ResourceManager.GetString("MessageMaintainModeNotApplied", resourceCulture);
            }
        }
        
        public static string MessageToolTip {
            get {
                return ResourceManager.GetString("MessageToolTip", resourceCulture);
            }
        }
        
        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        public static string MinWithColon {
            get {
                return ResourceManager.GetString("MinWithColon", resourceCulture);
            }
        }
        
        public static string mnuExport {
            get {
                return ResourceManager.GetString("mnuExport", resourceCulture);
            }
        }
        
        public static string mnuExportToXls {
            get {
                return ResourceManager.GetString("mnuExportToXls", resourceCulture);
            }
        }
        
        public static string mnuExportToXml {
            get {
                return ResourceManager.GetString("mnuExportToXml", resourceCulture);
            }
        }
        
        public static string mnuImport {
            get {
                return ResourceManager.GetString("mnuImport", resourceCulture);
            }
        }
        
        public static string mnuImportFromXls {
            get {
                return ResourceManager.GetString("mnuImportFromXls", resourceCulture);
            }
        }
        
        public static string mnuImportFromXml {
            get {
                return ResourceManager.GetString("mnuImportFromXml", resourceCulture);
            }
        }
        
        public static string ModifyModemConfigurationTooltip {
            get {
                return ResourceManager.GetString("ModifyModemConfigurationTooltip", resourceCulture);
            }
        }
        
        public static string ModulationPulseToolTip {
            get {
                return ResourceManager.GetString("ModulationPulseToolTip", resourceCulture);
            }
        }
        
        public static string Module {
            get {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }
        
        public static string ModuleReferenced {
            get {
                return ResourceManager.GetString("ModuleReferenced", resourceCulture);
            }
        }
        
        public static string MonitoredVariableWithColon {
            get {
                return ResourceManager.GetString("MonitoredVariableWithColon", resourceCulture);
            }
        }
        
        public static string MonitorVariable {
            get {
                return ResourceManager.GetString("MonitorVariable", resourceCulture);
            }
        }
        
        public static string MotionStepNext_BlendingPrevious {
            get {
                return ResourceManager.GetString("MotionStepNext_BlendingPrevious", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Delay {
            get {
                return ResourceManager.GetString("MotionStepNext_Delay", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Done {
            get {
                return ResourceManager.GetString("MotionStepNext_Done", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Done_2 {
            get {
                return ResourceManager.GetString("MotionStepNext_Done_2", resourceCulture);
            }
        }
        
        public static string MotionStepNext_ProbeInputEvent {
            get {
                return ResourceManager.GetString("MotionStepNext_ProbeInputEvent", resourceCulture);
            }
        }
        
        public static string MotionStepNext_SwEvent {
            get {
                return ResourceManager.GetString("MotionStepNext_SwEvent", resourceCulture);
            }
        }
        
        public static string MotionStepType_Halt {
            get {
                return ResourceManager.GetString("MotionStepType_Halt", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveAbsolute {
            get {
                return ResourceManager.GetString("MotionStepType_MoveAbsolute", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveRelative {
            get {
                return ResourceManager.GetString("MotionStepType_MoveRelative", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveVelocity {
            get {
                return ResourceManager.GetString("MotionStepType_MoveVelocity", resourceCulture);
            }
        }
        
        public static string MotionStepType_None {
            get {
                return ResourceManager.GetString("MotionStepType_None", resourceCulture);
            }
        }
        
        public static string MotionStepType_SetPosition {
            get {
                return ResourceManager.GetString("MotionStepType_SetPosition", resourceCulture);
            }
        }
        
        public static string motionTaskTableAxisXTitle {
            get {
                return ResourceManager.GetString("motionTaskTableAxisXTitle", resourceCulture);
            }
        }
        
        public static string motionTaskTableAxisYTitle {
            get {
                return ResourceManager.GetString("motionTaskTableAxisYTitle", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoSelectedDevice {
            get {
                return ResourceManager.GetString("NoSelectedDevice", resourceCulture);
            }
        }
        
        public static string NotPresentLabel {
            get {
                return ResourceManager.GetString("NotPresentLabel", resourceCulture);
            }
        }
        
        public static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        public static string objectCountLbl {
            get {
                return ResourceManager.GetString("objectCountLbl", resourceCulture);
            }
        }
        
        public static string ohmNTCAssistant {
            get {
                return ResourceManager.GetString("ohmNTCAssistant", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorDefaultMessage {
            get {
                return ResourceManager.GetString("OnlineModifErrorDefaultMessage", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorMessage {
            get {
                return ResourceManager.GetString("OnlineModifErrorMessage", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorTitle {
            get {
                return ResourceManager.GetString("OnlineModifErrorTitle", resourceCulture);
            }
        }
        
        public static string OperatingApplication {
            get {
                return ResourceManager.GetString("OperatingApplication", resourceCulture);
            }
        }
        
        public static string OSControllerTitle {
            get {
                return ResourceManager.GetString("OSControllerTitle", resourceCulture);
            }
        }
        
        public static string OtherLadderItemsHeader {
            get {
                return ResourceManager.GetString("OtherLadderItemsHeader", resourceCulture);
            }
        }
        
        public static string OutOfBoundsWatchlistErrorTooltip {
            get {
                return ResourceManager.GetString("OutOfBoundsWatchlistErrorTooltip", resourceCulture);
            }
        }
        
        public static string OutputAlreadyUsed {
            get {
                return ResourceManager.GetString("OutputAlreadyUsed", resourceCulture);
            }
        }
        
        public static string PageParameter {
            get {
                return ResourceManager.GetString("PageParameter", resourceCulture);
            }
        }
        
        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }
        
        public static string ParenthesisTemplate {
            get {
                return ResourceManager.GetString("ParenthesisTemplate", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PasteInstructions {
            get {
                return ResourceManager.GetString("PasteInstructions", resourceCulture);
            }
        }
        
        public static string PasteLine {
            get {
                return ResourceManager.GetString("PasteLine", resourceCulture);
            }
        }
        
        public static string PasteTransitionRungContentHeader {
            get {
                return ResourceManager.GetString("PasteTransitionRungContentHeader", resourceCulture);
            }
        }
        
        public static string PidControllerButtonText {
            get {
                return ResourceManager.GetString("PidControllerButtonText", resourceCulture);
            }
        }
        
        public static string programEditorBackupOnlineChange {
            get {
                return ResourceManager.GetString("programEditorBackupOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorBackupOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorBackupOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string programEditorEmptyPouText {
            get {
                return ResourceManager.GetString("programEditorEmptyPouText", resourceCulture);
            }
        }
        
        public static string programEditorNoSelectedFreePouText {
            get {
                return ResourceManager.GetString("programEditorNoSelectedFreePouText", resourceCulture);
            }
        }
        
        public static string programEditorNoSelectedPouText {
            get {
                return ResourceManager.GetString("programEditorNoSelectedPouText", resourceCulture);
            }
        }
        
        public static string programEditorPouCommentTooltip {
            get {
                return ResourceManager.GetString("programEditorPouCommentTooltip", resourceCulture);
            }
        }
        
        public static string programEditorSendLadderOnlineChange {
            get {
                return ResourceManager.GetString("programEditorSendLadderOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorSendLadderOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorSendLadderOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string programEditorSrNumberLabel {
            get {
                return ResourceManager.GetString("programEditorSrNumberLabel", resourceCulture);
            }
        }
        
        public static string programEditorUndoLadderOnlineChange {
            get {
                return ResourceManager.GetString("programEditorUndoLadderOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorUndoLadderOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorUndoLadderOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string ProgramValidationInstruction {
            get {
                return ResourceManager.GetString("ProgramValidationInstruction", resourceCulture);
            }
        }
        
        public static string ProgramValidationTitle {
            get {
                return ResourceManager.GetString("ProgramValidationTitle", resourceCulture);
            }
        }
        
        public static string programWorkspaceNoSelectedViewText {
            get {
                return ResourceManager.GetString("programWorkspaceNoSelectedViewText", resourceCulture);
            }
        }
        
        public static string PtoAccelerationHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoAccelerationHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoAxisHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoAxisHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoAxisNone {
            get {
                return ResourceManager.GetString("PtoAxisNone", resourceCulture);
            }
        }
        
        public static string PtoAxisStateAxisNotConfigured {
            get {
                return ResourceManager.GetString("PtoAxisStateAxisNotConfigured", resourceCulture);
            }
        }
        
        public static string PtoAxisStateContinuousMotion {
            get {
                return ResourceManager.GetString("PtoAxisStateContinuousMotion", resourceCulture);
            }
        }
        
        public static string PtoAxisStateDisabled {
            get {
                return ResourceManager.GetString("PtoAxisStateDisabled", resourceCulture);
            }
        }
        
        public static string PtoAxisStateDiscreteMotion {
            get {
                return ResourceManager.GetString("PtoAxisStateDiscreteMotion", resourceCulture);
            }
        }
        
        public static string PtoAxisStateErrorStop {
            get {
                return ResourceManager.GetString("PtoAxisStateErrorStop", resourceCulture);
            }
        }
        
        public static string PtoAxisStateHoming {
            get {
                return ResourceManager.GetString("PtoAxisStateHoming", resourceCulture);
            }
        }
        
        public static string PtoAxisStateStandStill {
            get {
                return ResourceManager.GetString("PtoAxisStateStandStill", resourceCulture);
            }
        }
        
        public static string PtoAxisStateStopping {
            get {
                return ResourceManager.GetString("PtoAxisStateStopping", resourceCulture);
            }
        }
        
        public static string PtoBufferModeAborting {
            get {
                return ResourceManager.GetString("PtoBufferModeAborting", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBlendingPrevious {
            get {
                return ResourceManager.GetString("PtoBufferModeBlendingPrevious", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBuffered {
            get {
                return ResourceManager.GetString("PtoBufferModeBuffered", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBufferedDelay {
            get {
                return ResourceManager.GetString("PtoBufferModeBufferedDelay", resourceCulture);
            }
        }
        
        public static string PtoBufferModeHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoBufferModeHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoBufferModeTrigger {
            get {
                return ResourceManager.GetString("PtoBufferModeTrigger", resourceCulture);
            }
        }
        
        public static string PtoDecelerationHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDecelerationHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoDirectionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDirectionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoDirectionMcNegativeDirection {
            get {
                return ResourceManager.GetString("PtoDirectionMcNegativeDirection", resourceCulture);
            }
        }
        
        public static string PtoDirectionMcPositiveDirection {
            get {
                return ResourceManager.GetString("PtoDirectionMcPositiveDirection", resourceCulture);
            }
        }
        
        public static string PtoDistanceHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDistanceHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoEnableProbeInput {
            get {
                return ResourceManager.GetString("PtoEnableProbeInput", resourceCulture);
            }
        }
        
        public static string PtoEnableRefInput {
            get {
                return ResourceManager.GetString("PtoEnableRefInput", resourceCulture);
            }
        }
        
        public static string PtoEnableSwLimits {
            get {
                return ResourceManager.GetString("PtoEnableSwLimits", resourceCulture);
            }
        }
        
        public static string PtoEnableZPhaseInput {
            get {
                return ResourceManager.GetString("PtoEnableZPhaseInput", resourceCulture);
            }
        }
        
        public static string PtoEndStepHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoEndStepHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoErrorIdApplicationStopped {
            get {
                return ResourceManager.GetString("PtoErrorIdApplicationStopped", resourceCulture);
            }
        }
        
        public static string PtoErrorIdDisabledAxis {
            get {
                return ResourceManager.GetString("PtoErrorIdDisabledAxis", resourceCulture);
            }
        }
        
        public static string PtoErrorIdErrorStopActive {
            get {
                return ResourceManager.GetString("PtoErrorIdErrorStopActive", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHomingError {
            get {
                return ResourceManager.GetString("PtoErrorIdHomingError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHwPositionLimitN {
            get {
                return ResourceManager.GetString("PtoErrorIdHwPositionLimitN", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHwPositionLimitP {
            get {
                return ResourceManager.GetString("PtoErrorIdHwPositionLimitP", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInternalError {
            get {
                return ResourceManager.GetString("PtoErrorIdInternalError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAbsolute {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAbsolute", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAccelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAccelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAxis {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAxis", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidBufferModeValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidBufferModeValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidDecelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidDecelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidDirectionValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidDirectionValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidHomeMode {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidHomeMode", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidHomingConf {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidHomingConf", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidParameter {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidParameter", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidParameterValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidParameterValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidPositionValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidPositionValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidProbeConf {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidProbeConf", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidSetPosition {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidSetPosition", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidStepMotionTask {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidStepMotionTask", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidTransition {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidTransition", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidTransitionMotionTask {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidTransitionMotionTask", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidVelocityValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidVelocityValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdMotionQueueFull {
            get {
                return ResourceManager.GetString("PtoErrorIdMotionQueueFull", resourceCulture);
            }
        }
        
        public static string PtoErrorIdNoError {
            get {
                return ResourceManager.GetString("PtoErrorIdNoError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdOutputProtection {
            get {
                return ResourceManager.GetString("PtoErrorIdOutputProtection", resourceCulture);
            }
        }
        
        public static string PtoErrorIdReadOnlyParameter {
            get {
                return ResourceManager.GetString("PtoErrorIdReadOnlyParameter", resourceCulture);
            }
        }
        
        public static string PtoErrorIdStoppingActive {
            get {
                return ResourceManager.GetString("PtoErrorIdStoppingActive", resourceCulture);
            }
        }
        
        public static string PtoErrorIdSwPositionLimitN {
            get {
                return ResourceManager.GetString("PtoErrorIdSwPositionLimitN", resourceCulture);
            }
        }
        
        public static string PtoErrorIdSwPositionLimitP {
            get {
                return ResourceManager.GetString("PtoErrorIdSwPositionLimitP", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningAccelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningAccelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningDecelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningDecelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningJerkValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningJerkValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningVelocityValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningVelocityValue", resourceCulture);
            }
        }
        
        public static string PtoFastStopDeceleration {
            get {
                return ResourceManager.GetString("PtoFastStopDeceleration", resourceCulture);
            }
        }
    }
}
