#pragma warning disable 1591

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    
    
    public partial class LocalizationResources {
        
        public static string dlgNotEnoughColumnQuestion {
            get {
                return ResourceManager.GetString("dlgNotEnoughColumnQuestion", resourceCulture);
            }
        }
        
        public static string dlgQuestionTitle {
            get {
                return ResourceManager.GetString("dlgQuestionTitle", resourceCulture);
            }
        }
        
        public static string dlgRemarkTitle {
            get {
                return ResourceManager.GetString("dlgRemarkTitle", resourceCulture);
            }
        }
        
        public static string dlgRemoveSubroutineErrorMsg {
            get {
                return ResourceManager.GetString("dlgRemoveSubroutineErrorMsg", resourceCulture);
            }
        }
        
        public static string dlgReplaceCartridgeItemInstruction {
            get {
                return ResourceManager.GetString("dlgReplaceCartridgeItemInstruction", resourceCulture);
            }
        }
        
        public static string dlgReplaceCpuItemInstruction {
            get {
                return ResourceManager.GetString("dlgReplaceCpuItemInstruction", resourceCulture);
            }
        }
        
        public static string dlgReplaceItemTitle {
            get {
                return ResourceManager.GetString("dlgReplaceItemTitle", resourceCulture);
            }
        }
        
        public static string dlgReplaceModuleItemInstruction {
            get {
                return ResourceManager.GetString("dlgReplaceModuleItemInstruction", resourceCulture);
            }
        }
        
        public static string dlgReplaceOperator {
            get {
                return ResourceManager.GetString("dlgReplaceOperator", resourceCulture);
            }
        }
        
        public static string dlgReplaceOperatorByConfiguredOperator {
            get {
                return ResourceManager.GetString("dlgReplaceOperatorByConfiguredOperator", resourceCulture);
            }
        }
        
        public static string dlgSelectDisplayTemplateTitle {
            get {
                return ResourceManager.GetString("dlgSelectDisplayTemplateTitle", resourceCulture);
            }
        }
        
        public static string dlgSelectFreePouTitle {
            get {
                return ResourceManager.GetString("dlgSelectFreePouTitle", resourceCulture);
            }
        }
        
        public static string dlgSelectPouLanguageTitle {
            get {
                return ResourceManager.GetString("dlgSelectPouLanguageTitle", resourceCulture);
            }
        }
        
        public static string dlgSendOnlineChange {
            get {
                return ResourceManager.GetString("dlgSendOnlineChange", resourceCulture);
            }
        }
        
        public static string dlgStepAlreadyUsed {
            get {
                return ResourceManager.GetString("dlgStepAlreadyUsed", resourceCulture);
            }
        }
        
        public static string dlgTooLongSymbol {
            get {
                return ResourceManager.GetString("dlgTooLongSymbol", resourceCulture);
            }
        }
        
        public static string dlgTooManyPage {
            get {
                return ResourceManager.GetString("dlgTooManyPage", resourceCulture);
            }
        }
        
        public static string DownloadOptionsTitle {
            get {
                return ResourceManager.GetString("DownloadOptionsTitle", resourceCulture);
            }
        }
        
        public static string DrumToolTip {
            get {
                return ResourceManager.GetString("DrumToolTip", resourceCulture);
            }
        }
        
        public static string enumFrequencyMeter {
            get {
                return ResourceManager.GetString("enumFrequencyMeter", resourceCulture);
            }
        }
        
        public static string enumHscTimeWindow100ms {
            get {
                return ResourceManager.GetString("enumHscTimeWindow100ms", resourceCulture);
            }
        }
        
        public static string enumHscTimeWindow1s {
            get {
                return ResourceManager.GetString("enumHscTimeWindow1s", resourceCulture);
            }
        }
        
        public static string enumIoScannerDrive {
            get {
                return ResourceManager.GetString("enumIoScannerDrive", resourceCulture);
            }
        }
        
        public static string enumIoScannerOther {
            get {
                return ResourceManager.GetString("enumIoScannerOther", resourceCulture);
            }
        }
        
        public static string enumMasterAddressing {
            get {
                return ResourceManager.GetString("enumMasterAddressing", resourceCulture);
            }
        }
        
        public static string enumPhysicalMediumRs232 {
            get {
                return ResourceManager.GetString("enumPhysicalMediumRs232", resourceCulture);
            }
        }
        
        public static string enumPhysicalMediumRs485 {
            get {
                return ResourceManager.GetString("enumPhysicalMediumRs485", resourceCulture);
            }
        }
        
        public static string enumPtoTypePTO {
            get {
                return ResourceManager.GetString("enumPtoTypePTO", resourceCulture);
            }
        }
        
        public static string enumSlaveAddressing {
            get {
                return ResourceManager.GetString("enumSlaveAddressing", resourceCulture);
            }
        }
        
        public static string enumTransmissionModeAscii {
            get {
                return ResourceManager.GetString("enumTransmissionModeAscii", resourceCulture);
            }
        }
        
        public static string enumTransmissionModeRtu {
            get {
                return ResourceManager.GetString("enumTransmissionModeRtu", resourceCulture);
            }
        }
        
        public static string EraseLine {
            get {
                return ResourceManager.GetString("EraseLine", resourceCulture);
            }
        }
        
        public static string EraseMetadataCheckBoxContent {
            get {
                return ResourceManager.GetString("EraseMetadataCheckBoxContent", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string errorBinaryValue {
            get {
                return ResourceManager.GetString("errorBinaryValue", resourceCulture);
            }
        }
        
        public static string errorHexaValue {
            get {
                return ResourceManager.GetString("errorHexaValue", resourceCulture);
            }
        }
        
        public static string errorValueOutOfrange {
            get {
                return ResourceManager.GetString("errorValueOutOfrange", resourceCulture);
            }
        }
        
        public static string EthernetDevicesTitle {
            get {
                return ResourceManager.GetString("EthernetDevicesTitle", resourceCulture);
            }
        }
        
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        public static string Event_F1_Button {
            get {
                return ResourceManager.GetString("Event_F1_Button", resourceCulture);
            }
        }
        
        public static string Event_F2_Button {
            get {
                return ResourceManager.GetString("Event_F2_Button", resourceCulture);
            }
        }
        
        public static string Event_R1_Button {
            get {
                return ResourceManager.GetString("Event_R1_Button", resourceCulture);
            }
        }
        
        public static string Event_R2_Button {
            get {
                return ResourceManager.GetString("Event_R2_Button", resourceCulture);
            }
        }
        
        public static string Event_R3_Button {
            get {
                return ResourceManager.GetString("Event_R3_Button", resourceCulture);
            }
        }
        
        public static string Event_R4_Button {
            get {
                return ResourceManager.GetString("Event_R4_Button", resourceCulture);
            }
        }
        
        public static string EventType {
            get {
                return ResourceManager.GetString("EventType", resourceCulture);
            }
        }
        
        public static string EventTypeWithColon {
            get {
                return ResourceManager.GetString("EventTypeWithColon", resourceCulture);
            }
        }
        
        public static string exportOptionsCsvHeader {
            get {
                return ResourceManager.GetString("exportOptionsCsvHeader", resourceCulture);
            }
        }
        
        public static string exportSymbolListHeader {
            get {
                return ResourceManager.GetString("exportSymbolListHeader", resourceCulture);
            }
        }
        
        public static string ExtenderHeader {
            get {
                return ResourceManager.GetString("ExtenderHeader", resourceCulture);
            }
        }
        
        public static string FastCounter {
            get {
                return ResourceManager.GetString("FastCounter", resourceCulture);
            }
        }
        
        public static string FastCounterToolTip {
            get {
                return ResourceManager.GetString("FastCounterToolTip", resourceCulture);
            }
        }
        
        public static string FbComBufferToReceiveHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComBufferToReceiveHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FBComBufferToSendHeaderToolTip {
            get {
                return ResourceManager.GetString("FBComBufferToSendHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComFirstObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstObjectHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComFirstReadObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstReadObjectHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComFirstWriteObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstWriteObjectHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComIndexDataHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComIndexDataInHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataInHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComIndexDataOutHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataOutHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FBComLinkEthernetLink {
            get {
                return ResourceManager.GetString("FBComLinkEthernetLink", resourceCulture);
            }
        }
        
        public static string FbComLinkHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComLinkHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FBComLinkSerialLine1 {
            get {
                return ResourceManager.GetString("FBComLinkSerialLine1", resourceCulture);
            }
        }
        
        public static string FBComLinkSerialLine2 {
            get {
                return ResourceManager.GetString("FBComLinkSerialLine2", resourceCulture);
            }
        }
        
        public static string FbComObjectTypeHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComObjectTypeHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComObjectTypeHeaderToolTip2 {
            get {
                return ResourceManager.GetString("FbComObjectTypeHeaderToolTip2", resourceCulture);
            }
        }
        
        public static string FbComQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComQuantityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FBComQuantityToSendHeaderToolTip {
            get {
                return ResourceManager.GetString("FBComQuantityToSendHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComReadQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComReadQuantityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComRemoteDeviceIdHeaderTool {
            get {
                return ResourceManager.GetString("FbComRemoteDeviceIdHeaderTool", resourceCulture);
            }
        }
        
        public static string FbComSizeReceiveBufferHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComSizeReceiveBufferHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComTimeoutHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComTimeoutHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbComWriteQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComWriteQuantityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string FbReadVarObjectTypeI {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeI", resourceCulture);
            }
        }
        
        public static string FbReadVarObjectTypeIW {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeIW", resourceCulture);
            }
        }
        
        public static string FbReadVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeMW", resourceCulture);
            }
        }
        
        public static string FbReadVarObjectTypeQ {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeQ", resourceCulture);
            }
        }
        
        public static string FbWriteReadVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeMW", resourceCulture);
            }
        }
        
        public static string FbWriteVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeMW", resourceCulture);
            }
        }
        
        public static string FbWriteVarObjectTypeQ {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeQ", resourceCulture);
            }
        }
        
        public static string FileAlreadyExistsReplaceQuestion {
            get {
                return ResourceManager.GetString("FileAlreadyExistsReplaceQuestion", resourceCulture);
            }
        }
        
        public static string FilterCsvFile {
            get {
                return ResourceManager.GetString("FilterCsvFile", resourceCulture);
            }
        }
        
        public static string FilterFirmwareFile {
            get {
                return ResourceManager.GetString("FilterFirmwareFile", resourceCulture);
            }
        }
        
        public static string FilteringValueUnit {
            get {
                return ResourceManager.GetString("FilteringValueUnit", resourceCulture);
            }
        }
        
        public static string FilterSMBExamples {
            get {
                return ResourceManager.GetString("FilterSMBExamples", resourceCulture);
            }
        }
        
        public static string FilterSMBProjects {
            get {
                return ResourceManager.GetString("FilterSMBProjects", resourceCulture);
            }
        }
        
        public static string FilterTxtFile {
            get {
                return ResourceManager.GetString("FilterTxtFile", resourceCulture);
            }
        }
        
        public static string FirmwareExtensionFilter {
            get {
                return ResourceManager.GetString("FirmwareExtensionFilter", resourceCulture);
            }
        }
        
        public static string FirmwareLabel {
            get {
                return ResourceManager.GetString("FirmwareLabel", resourceCulture);
            }
        }
        
        public static string FloatValueHeader {
            get {
                return ResourceManager.GetString("FloatValueHeader", resourceCulture);
            }
        }
        
        public static string FloatValueHeaderTooltip {
            get {
                return ResourceManager.GetString("FloatValueHeaderTooltip", resourceCulture);
            }
        }
        
        public static string Force0Tooltip {
            get {
                return ResourceManager.GetString("Force0Tooltip", resourceCulture);
            }
        }
        
        public static string Force1Tooltip {
            get {
                return ResourceManager.GetString("Force1Tooltip", resourceCulture);
            }
        }
        
        public static string ForceLabelInProgram {
            get {
                return ResourceManager.GetString("ForceLabelInProgram", resourceCulture);
            }
        }
        
        public static string FormatDate {
            get {
                return ResourceManager.GetString("FormatDate", resourceCulture);
            }
        }
        
        public static string FormatTime {
            get {
                return ResourceManager.GetString("FormatTime", resourceCulture);
            }
        }
        
        public static string formulaNTCAssistant {
            get {
                return ResourceManager.GetString("formulaNTCAssistant", resourceCulture);
            }
        }
        
        public static string FoundApplicationFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundApplicationFunctionalLevel", resourceCulture);
            }
        }
        
        public static string FoundCompilatorMaxFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundCompilatorMaxFunctionalLevel", resourceCulture);
            }
        }
        
        public static string FoundFirmwareFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundFirmwareFunctionalLevel", resourceCulture);
            }
        }
        
        public static string FoundFunctionalLevelPart2 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart2", resourceCulture);
            }
        }
        
        public static string FoundFunctionalLevelPart21 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart21", resourceCulture);
            }
        }
        
        public static string FoundFunctionalLevelPart22 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart22", resourceCulture);
            }
        }
        
        public static string FoundFunctionalLevelPart3ForUpload {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart3ForUpload", resourceCulture);
            }
        }
        
        public static string FoundLabel {
            get {
                return ResourceManager.GetString("FoundLabel", resourceCulture);
            }
        }
        
        public static string FoundPlcApplicationFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundPlcApplicationFunctionalLevel", resourceCulture);
            }
        }
        
        public static string FrequencyGeneratorToolTip {
            get {
                return ResourceManager.GetString("FrequencyGeneratorToolTip", resourceCulture);
            }
        }
        
        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        public static string FunctionBlockHeader {
            get {
                return ResourceManager.GetString("FunctionBlockHeader", resourceCulture);
            }
        }
        
        public static string FunctionBlockHeaderTooltip {
            get {
                return ResourceManager.GetString("FunctionBlockHeaderTooltip", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyAdjustable {
            get {
                return ResourceManager.GetString("functionBlockPropertyAdjustable", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyDrumCurrentStep {
            get {
                return ResourceManager.GetString("functionBlockPropertyDrumCurrentStep", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyDrumSteps {
            get {
                return ResourceManager.GetString("functionBlockPropertyDrumSteps", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyFalseValue {
            get {
                return ResourceManager.GetString("functionBlockPropertyFalseValue", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyFreqGenErrorId {
            get {
                return ResourceManager.GetString("functionBlockPropertyFreqGenErrorId", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyFreqGenFrequency {
            get {
                return ResourceManager.GetString("functionBlockPropertyFreqGenFrequency", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyHighSpeedCounterTH0 {
            get {
                return ResourceManager.GetString("functionBlockPropertyHighSpeedCounterTH0", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyHighSpeedCounterTH1 {
            get {
                return ResourceManager.GetString("functionBlockPropertyHighSpeedCounterTH1", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyMessagePortEthernet {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortEthernet", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyMessagePortSerial1 {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortSerial1", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyMessagePortSerial2 {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortSerial2", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyPreset {
            get {
                return ResourceManager.GetString("functionBlockPropertyPreset", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyPresetDoubleWord {
            get {
                return ResourceManager.GetString("functionBlockPropertyPresetDoubleWord", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyPresetSingleWord {
            get {
                return ResourceManager.GetString("functionBlockPropertyPresetSingleWord", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyStepCounterCurrentStep {
            get {
                return ResourceManager.GetString("functionBlockPropertyStepCounterCurrentStep", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyTimeBase {
            get {
                return ResourceManager.GetString("functionBlockPropertyTimeBase", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyTrueValue {
            get {
                return ResourceManager.GetString("functionBlockPropertyTrueValue", resourceCulture);
            }
        }
        
        public static string functionBlockPropertyType {
            get {
                return ResourceManager.GetString("functionBlockPropertyType", resourceCulture);
            }
        }
        
        public static string functionBlockRetentive {
            get {
                return ResourceManager.GetString("functionBlockRetentive", resourceCulture);
            }
        }
        
        public static string FunctionSelectionPropertyName {
            get {
                return ResourceManager.GetString("FunctionSelectionPropertyName", resourceCulture);
            }
        }
        
        public static string GotoAssistantTitle {
            get {
                return ResourceManager.GetString("GotoAssistantTitle", resourceCulture);
            }
        }
        
        public static string grafcetAddStep {
            get {
                return ResourceManager.GetString("grafcetAddStep", resourceCulture);
            }
        }
        
        public static string GrafcetEditorCannotDeleteColumnTooltip {
            get {
                return ResourceManager.GetString("GrafcetEditorCannotDeleteColumnTooltip", resourceCulture);
            }
        }
        
        public static string GrafcetEditorCannotDeleteRowTooltip {
            get {
                return ResourceManager.GetString("GrafcetEditorCannotDeleteRowTooltip", resourceCulture);
            }
        }
        
        public static string GrafcetEditorDeleteColumn {
            get {
                return ResourceManager.GetString("GrafcetEditorDeleteColumn", resourceCulture);
            }
        }
        
        public static string GrafcetEditorDeleteRow {
            get {
                return ResourceManager.GetString("GrafcetEditorDeleteRow", resourceCulture);
            }
        }
        
        public static string GrafcetEditorInsertColumn {
            get {
                return ResourceManager.GetString("GrafcetEditorInsertColumn", resourceCulture);
            }
        }
        
        public static string GrafcetEditorInsertRow {
            get {
                return ResourceManager.GetString("GrafcetEditorInsertRow", resourceCulture);
            }
        }
        
        public static string GrafcetLanguage {
            get {
                return ResourceManager.GetString("GrafcetLanguage", resourceCulture);
            }
        }
        
        public static string grafcetSetOrUnsetInitStep {
            get {
                return ResourceManager.GetString("grafcetSetOrUnsetInitStep", resourceCulture);
            }
        }
        
        public static string grafcetStepHintText {
            get {
                return ResourceManager.GetString("grafcetStepHintText", resourceCulture);
            }
        }
        
        public static string grafcetToolZoom {
            get {
                return ResourceManager.GetString("grafcetToolZoom", resourceCulture);
            }
        }
        
        public static string grafcetTransitionHintText {
            get {
                return ResourceManager.GetString("grafcetTransitionHintText", resourceCulture);
            }
        }
        
        public static string GrafcetWarningOperatorOverlaping {
            get {
                return ResourceManager.GetString("GrafcetWarningOperatorOverlaping", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeader {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeader", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderAnalogInputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderAnalogOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderAnalogOutputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderCpuBehavior {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderCpuBehavior", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderDevice {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDevice", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderDiscretCpuInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretCpuInputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderDiscretCpuOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretCpuOutputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderDiscretInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretInputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderDiscretOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretOutputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderEthernetBase {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderEthernetBase", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderEthernetIp {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderEthernetIp", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderHighSpeedCounter {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderHighSpeedCounter", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderIoBus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderIoBus", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderModbus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderModbus", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderPulseGenerator {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderPulseGenerator", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderSerialLine {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLine", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderSerialLineProtocolAscii {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolAscii", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderSerialLineProtocolDisplay {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolDisplay", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderSerialLineProtocolIoScanner {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolIoScanner", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderSerialLineProtocolModbus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolModbus", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderTM2ARI8HTAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderTM2ARI8HTAnalogInputs", resourceCulture);
            }
        }
        
        public static string hardwareConfigurationHeaderTM3TI8TAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderTM3TI8TAnalogInputs", resourceCulture);
            }
        }
        
        public static string headerAcc {
            get {
                return ResourceManager.GetString("headerAcc", resourceCulture);
            }
        }
        
        public static string headerAccessType {
            get {
                return ResourceManager.GetString("headerAccessType", resourceCulture);
            }
        }
        
        public static string headerActivation {
            get {
                return ResourceManager.GetString("headerActivation", resourceCulture);
            }
        }
        
        public static string headerAddress {
            get {
                return ResourceManager.GetString("headerAddress", resourceCulture);
            }
        }
        
        public static string headerAdjustable {
            get {
                return ResourceManager.GetString("headerAdjustable", resourceCulture);
            }
        }
        
        public static string headerAscii {
            get {
                return ResourceManager.GetString("headerAscii", resourceCulture);
            }
        }
        
        public static string headerB {
            get {
                return ResourceManager.GetString("headerB", resourceCulture);
            }
        }
        
        public static string headerBinary {
            get {
                return ResourceManager.GetString("headerBinary", resourceCulture);
            }
        }
        
        public static string headerBoolDoubleWord {
            get {
                return ResourceManager.GetString("headerBoolDoubleWord", resourceCulture);
            }
        }
        
        public static string headerCapture {
            get {
                return ResourceManager.GetString("headerCapture", resourceCulture);
            }
        }
        
        public static string headerChannel {
            get {
                return ResourceManager.GetString("headerChannel", resourceCulture);
            }
        }
        
        public static string headerChannelId {
            get {
                return ResourceManager.GetString("headerChannelId", resourceCulture);
            }
        }
        
        public static string headerChannels {
            get {
                return ResourceManager.GetString("headerChannels", resourceCulture);
            }
        }
        
        public static string headerCodeCrossRef {
            get {
                return ResourceManager.GetString("headerCodeCrossRef", resourceCulture);
            }
        }
        
        public static string headerColumnImportReport {
            get {
                return ResourceManager.GetString("headerColumnImportReport", resourceCulture);
            }
        }
        
        public static string headerComment {
            get {
                return ResourceManager.GetString("headerComment", resourceCulture);
            }
        }
        
        public static string headerCommissioning {
            get {
                return ResourceManager.GetString("headerCommissioning", resourceCulture);
            }
        }
        
        public static string headerCommunicationParameter {
            get {
                return ResourceManager.GetString("headerCommunicationParameter", resourceCulture);
            }
        }
        
        public static string headerConfiguration {
            get {
                return ResourceManager.GetString("headerConfiguration", resourceCulture);
            }
        }
        
        public static string headerConfigured {
            get {
                return ResourceManager.GetString("headerConfigured", resourceCulture);
            }
        }
        
        public static string headerConnectedModem {
            get {
                return ResourceManager.GetString("headerConnectedModem", resourceCulture);
            }
        }
        
        public static string headerConnection {
            get {
                return ResourceManager.GetString("headerConnection", resourceCulture);
            }
        }
        
        public static string headerConstantDoubleWord {
            get {
                return ResourceManager.GetString("headerConstantDoubleWord", resourceCulture);
            }
        }
        
        public static string headerConstantMemoryFloat {
            get {
                return ResourceManager.GetString("headerConstantMemoryFloat", resourceCulture);
            }
        }
        
        public static string headerConstantWord {
            get {
                return ResourceManager.GetString("headerConstantWord", resourceCulture);
            }
        }
        
        public static string headerControllerState {
            get {
                return ResourceManager.GetString("headerControllerState", resourceCulture);
            }
        }
        
        public static string headerControllerTime {
            get {
                return ResourceManager.GetString("headerControllerTime", resourceCulture);
            }
        }
        
        public static string headerCrossRef {
            get {
                return ResourceManager.GetString("headerCrossRef", resourceCulture);
            }
        }
        
        public static string headerCurrent {
            get {
                return ResourceManager.GetString("headerCurrent", resourceCulture);
            }
        }
        
        public static string headerCustomAddress {
            get {
                return ResourceManager.GetString("headerCustomAddress", resourceCulture);
            }
        }
        
        public static string headerCustomComment {
            get {
                return ResourceManager.GetString("headerCustomComment", resourceCulture);
            }
        }
        
        public static string headerCustomSymbol {
            get {
                return ResourceManager.GetString("headerCustomSymbol", resourceCulture);
            }
        }
        
        public static string headerDeactivation {
            get {
                return ResourceManager.GetString("headerDeactivation", resourceCulture);
            }
        }
        
        public static string headerDec {
            get {
                return ResourceManager.GetString("headerDec", resourceCulture);
            }
        }
        
        public static string headerDecimal {
            get {
                return ResourceManager.GetString("headerDecimal", resourceCulture);
            }
        }
        
        public static string headerDedicatedOutput {
            get {
                return ResourceManager.GetString("headerDedicatedOutput", resourceCulture);
            }
        }
        
        public static string headerDelay {
            get {
                return ResourceManager.GetString("headerDelay", resourceCulture);
            }
        }
        
        public static string headerDeviceId {
            get {
                return ResourceManager.GetString("headerDeviceId", resourceCulture);
            }
        }
        
        public static string headerDeviceType {
            get {
                return ResourceManager.GetString("headerDeviceType", resourceCulture);
            }
        }
        
        public static string headerDisplayErrorScreen {
            get {
                return ResourceManager.GetString("headerDisplayErrorScreen", resourceCulture);
            }
        }
        
        public static string headerDisplayEventsProperties {
            get {
                return ResourceManager.GetString("headerDisplayEventsProperties", resourceCulture);
            }
        }
    }
}
