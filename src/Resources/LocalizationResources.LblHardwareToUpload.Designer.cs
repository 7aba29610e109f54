namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        #region |   Code standard methods    |
        public static string lblHardwareConfNotCompatible {
            get {
                return ResourceManager.GetString("lblHardwareConfNotCompatible", resourceCulture);
            }
        }

        public static string lblHasEthernetPort {
            get {
                return ResourceManager.GetString("lblHasEthernetPort", resourceCulture);
            }
        }

        public static string lblHigh {
            get {
                return ResourceManager.GetString("lblHigh", resourceCulture);
            }
        }

        public static string lblHighestPossible {
            get {
                return ResourceManager.GetString("lblHighestPossible", resourceCulture);
            }
        }

        public static string lblHighSpeedCounters {
            get {
                return ResourceManager.GetString("lblHighSpeedCounters", resourceCulture);
            }
        }

        public static string lblHoldingRegister {
            get {
                return ResourceManager.GetString("lblHoldingRegister", resourceCulture);
            }
        }

        public static string lblHoldingRegisterTree {
            get {
                return ResourceManager.GetString("lblHoldingRegisterTree", resourceCulture);
            }
        }

        public static string lblHomePto {
            get {
                return ResourceManager.GetString("lblHomePto", resourceCulture);
            }
        }

        public static string lblHscAssistant {
            get {
                return ResourceManager.GetString("lblHscAssistant", resourceCulture);
            }
        }

        public static string lblHscDualType {
            get {
                return ResourceManager.GetString("lblHscDualType", resourceCulture);
            }
        }

        public static string lblHscMode {
            get {
                return ResourceManager.GetString("lblHscMode", resourceCulture);
            }
        }

        public static string lblImport {
            get {
                return ResourceManager.GetString("lblImport", resourceCulture);
            }
        }
        
        public static string lblImportCsv {
            get {
                return ResourceManager.GetString("lblImportCsv", resourceCulture);
            }
        }
        
        public static string lblImportFilePathCsv {
            get {
                return ResourceManager.GetString("lblImportFilePathCsv", resourceCulture);
            }
        }
        
        public static string lblImportModeCsv {
            get {
                return ResourceManager.GetString("lblImportModeCsv", resourceCulture);
            }
        }
        
        public static string lblInactive {
            get {
                return ResourceManager.GetString("lblInactive", resourceCulture);
            }
        }
        
        public static string lblIncludeRestoreScript {
            get {
                return ResourceManager.GetString("lblIncludeRestoreScript", resourceCulture);
            }
        }
        
        public static string lblInfoWindow {
            get {
                return ResourceManager.GetString("lblInfoWindow", resourceCulture);
            }
        }
        
        public static string lblInitializeController {
            get {
                return ResourceManager.GetString("lblInitializeController", resourceCulture);
            }
        }
        
        public static string lblInitRequestsAssistant {
            get {
                return ResourceManager.GetString("lblInitRequestsAssistant", resourceCulture);
            }
        }
        
        public static string lblInput {
            get {
                return ResourceManager.GetString("lblInput", resourceCulture);
            }
        }
        
        public static string lblInputAssembly {
            get {
                return ResourceManager.GetString("lblInputAssembly", resourceCulture);
            }
        }
        
        public static string lblInputAssemblyTree {
            get {
                return ResourceManager.GetString("lblInputAssemblyTree", resourceCulture);
            }
        }
        
        public static string lblInputRegister {
            get {
                return ResourceManager.GetString("lblInputRegister", resourceCulture);
            }
        }
        
        public static string lblInputRegisterTree {
            get {
                return ResourceManager.GetString("lblInputRegisterTree", resourceCulture);
            }
        }
        
        public static string lblInputStatus {
            get {
                return ResourceManager.GetString("lblInputStatus", resourceCulture);
            }
        }
        
        public static string lblInstance {
            get {
                return ResourceManager.GetString("lblInstance", resourceCulture);
            }
        }
        
        public static string lblIntegralCoefficient {
            get {
                return ResourceManager.GetString("lblIntegralCoefficient", resourceCulture);
            }
        }

        public static string lblInterfaceName {
            get {
                return ResourceManager.GetString("lblInterfaceName", resourceCulture);
            }
        }
        
        public static string lblIpAddress {
            get {
                return ResourceManager.GetString("lblIpAddress", resourceCulture);
            }
        }
        
        public static string lblIpMode {
            get {
                return ResourceManager.GetString("lblIpMode", resourceCulture);
            }
        }
        
        public static string lblLastMemoryBit {
            get {
                return ResourceManager.GetString("lblLastMemoryBit", resourceCulture);
            }
        }
        
        public static string lblLastMemoryWord {
            get {
                return ResourceManager.GetString("lblLastMemoryWord", resourceCulture);
            }
        }
        
        public static string lblLastPosition {
            get {
                return ResourceManager.GetString("lblLastPosition", resourceCulture);
            }
        }
        
        public static string lblLastStoppedOn {
            get {
                return ResourceManager.GetString("lblLastStoppedOn", resourceCulture);
            }
        }
        
        public static string lblLastStoppedReason {
            get {
                return ResourceManager.GetString("lblLastStoppedReason", resourceCulture);
            }
        }
        
        public static string lblLessThanS0 {
            get {
                return ResourceManager.GetString("lblLessThanS0", resourceCulture);
            }
        }
        
        public static string lblLimits {
            get {
                return ResourceManager.GetString("lblLimits", resourceCulture);
            }
        }
        
        public static string lblLow {
            get {
                return ResourceManager.GetString("lblLow", resourceCulture);
            }
        }
        
        public static string lblLowestPossible {
            get {
                return ResourceManager.GetString("lblLowestPossible", resourceCulture);
            }
        }
        
        public static string lblManualManagement {
            get {
                return ResourceManager.GetString("lblManualManagement", resourceCulture);
            }
        }
        
        public static string lblManualMode {
            get {
                return ResourceManager.GetString("lblManualMode", resourceCulture);
            }
        }
        
        public static string lblMax {
            get {
                return ResourceManager.GetString("lblMax", resourceCulture);
            }
        }
        
        public static string lblMaximum {
            get {
                return ResourceManager.GetString("lblMaximum", resourceCulture);
            }
        }

        public static string lblMeasure {
            get {
                return ResourceManager.GetString("lblMeasure", resourceCulture);
            }
        }
        
        public static string lblMeasurementLimit {
            get {
                return ResourceManager.GetString("lblMeasurementLimit", resourceCulture);
            }
        }

        public static string lblMeasureRange {
            get {
                return ResourceManager.GetString("lblMeasureRange", resourceCulture);
            }
        }

        public static string lblMemMgtUIActionSelect {
            get {
                return ResourceManager.GetString("lblMemMgtUIActionSelect", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIBackup {
            get {
                return ResourceManager.GetString("lblMemMgtUIBackup", resourceCulture);
            }
        }

        public static string lblMemMgtUICreateControllerImage {
            get {
                return ResourceManager.GetString("lblMemMgtUICreateControllerImage", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIEraseOnController {
            get {
                return ResourceManager.GetString("lblMemMgtUIEraseOnController", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIFirmware {
            get {
                return ResourceManager.GetString("lblMemMgtUIFirmware", resourceCulture);
            }
        }
        
        public static string lblMemMgtUILogFile {
            get {
                return ResourceManager.GetString("lblMemMgtUILogFile", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIMemories {
            get {
                return ResourceManager.GetString("lblMemMgtUIMemories", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIPostConf {
            get {
                return ResourceManager.GetString("lblMemMgtUIPostConf", resourceCulture);
            }
        }
        
        public static string lblMemMgtUIProgram {
            get {
                return ResourceManager.GetString("lblMemMgtUIProgram", resourceCulture);
            }
        }

        public static string lblMemMgtUIReadImage {
            get {
                return ResourceManager.GetString("lblMemMgtUIReadImage", resourceCulture);
            }
        }

        public static string lblMemMgtUIRestore {
            get {
                return ResourceManager.GetString("lblMemMgtUIRestore", resourceCulture);
            }
        }
        
        public static string lblMemoryBit {
            get {
                return ResourceManager.GetString("lblMemoryBit", resourceCulture);
            }
        }
        
        public static string lblMemorybits {
            get {
                return ResourceManager.GetString("lblMemorybits", resourceCulture);
            }
        }
        
        public static string lblMemoryWords {
            get {
                return ResourceManager.GetString("lblMemoryWords", resourceCulture);
            }
        }
        
        public static string lblMin {
            get {
                return ResourceManager.GetString("lblMin", resourceCulture);
            }
        }
        
        public static string lblMinimum {
            get {
                return ResourceManager.GetString("lblMinimum", resourceCulture);
            }
        }

        public static string lblModbusAddressConf {
            get {
                return ResourceManager.GetString("lblModbusAddressConf", resourceCulture);
            }
        }

        public static string lblModbusMapping {
            get {
                return ResourceManager.GetString("lblModbusMapping", resourceCulture);
            }
        }

        public static string lblModbusServerEnabled {
            get {
                return ResourceManager.GetString("lblModbusServerEnabled", resourceCulture);
            }
        }

        public static string lblModemCommand {
            get {
                return ResourceManager.GetString("lblModemCommand", resourceCulture);
            }
        }
        
        public static string lblModemName {
            get {
                return ResourceManager.GetString("lblModemName", resourceCulture);
            }
        }
        
        public static string lblModulo {
            get {
                return ResourceManager.GetString("lblModulo", resourceCulture);
            }
        }
        
        public static string lblMotionTablesAssistant {
            get {
                return ResourceManager.GetString("lblMotionTablesAssistant", resourceCulture);
            }
        }

        public static string lblMotionTaskPto {
            get {
                return ResourceManager.GetString("lblMotionTaskPto", resourceCulture);
            }
        }
        
        public static string lblMotionTaskTables {
            get {
                return ResourceManager.GetString("lblMotionTaskTables", resourceCulture);
            }
        }
        
        public static string lblMoveAbsolutePto {
            get {
                return ResourceManager.GetString("lblMoveAbsolutePto", resourceCulture);
            }
        }
        
        public static string lblMoveRelativePto {
            get {
                return ResourceManager.GetString("lblMoveRelativePto", resourceCulture);
            }
        }
        
        public static string lblMoveVelocityPto {
            get {
                return ResourceManager.GetString("lblMoveVelocityPto", resourceCulture);
            }
        }
        
        public static string lblMsgs {
            get {
                return ResourceManager.GetString("lblMsgs", resourceCulture);
            }
        }
        
        public static string lblNbStopBitConf {
            get {
                return ResourceManager.GetString("lblNbStopBitConf", resourceCulture);
            }
        }
        
        public static string lblNetName {
            get {
                return ResourceManager.GetString("lblNetName", resourceCulture);
            }
        }
        
        public static string lblNetworkName {
            get {
                return ResourceManager.GetString("lblNetworkName", resourceCulture);
            }
        }

        public static string lblNetworkSubMask {
            get {
                return ResourceManager.GetString("lblNetworkSubMask", resourceCulture);
            }
        }
        
        public static string lblNo {
            get {
                return ResourceManager.GetString("lblNo", resourceCulture);
            }
        }
        
        public static string lblNone {
            get {
                return ResourceManager.GetString("lblNone", resourceCulture);
            }
        }
        
        public static string lblNormal {
            get {
                return ResourceManager.GetString("lblNormal", resourceCulture);
            }
        }
        
        public static string lblNotUsed {
            get {
                return ResourceManager.GetString("lblNotUsed", resourceCulture);
            }
        }

        public static string lblOk {
            get {
                return ResourceManager.GetString("lblOk", resourceCulture);
            }
        }
        
        public static string lblOperator {
            get {
                return ResourceManager.GetString("lblOperator", resourceCulture);
            }
        }
        
        public static string lblOptionalModule {
            get {
                return ResourceManager.GetString("lblOptionalModule", resourceCulture);
            }
        }
        
        public static string lblOrientationLandscape {
            get {
                return ResourceManager.GetString("lblOrientationLandscape", resourceCulture);
            }
        }
        
        public static string lblOrientationPortrait {
            get {
                return ResourceManager.GetString("lblOrientationPortrait", resourceCulture);
            }
        }
        
        public static string lblOutput {
            get {
                return ResourceManager.GetString("lblOutput", resourceCulture);
            }
        }
        
        public static string lblOutputAnalog {
            get {
                return ResourceManager.GetString("lblOutputAnalog", resourceCulture);
            }
        }
        
        public static string lblOutputAssembly {
            get {
                return ResourceManager.GetString("lblOutputAssembly", resourceCulture);
            }
        }
        
        public static string lblOutputAssemblyTree {
            get {
                return ResourceManager.GetString("lblOutputAssemblyTree", resourceCulture);
            }
        }

        public static string lblOutputPwm {
            get {
                return ResourceManager.GetString("lblOutputPwm", resourceCulture);
            }
        }
        
        public static string lblOutputStatus {
            get {
                return ResourceManager.GetString("lblOutputStatus", resourceCulture);
            }
        }
        
        public static string lblPageMargins {
            get {
                return ResourceManager.GetString("lblPageMargins", resourceCulture);
            }
        }
        
        public static string lblPageMarginsBottom {
            get {
                return ResourceManager.GetString("lblPageMarginsBottom", resourceCulture);
            }
        }
        
        public static string lblPageMarginsLeft {
            get {
                return ResourceManager.GetString("lblPageMarginsLeft", resourceCulture);
            }
        }
        
        public static string lblPageMarginsRight {
            get {
                return ResourceManager.GetString("lblPageMarginsRight", resourceCulture);
            }
        }
        
        public static string lblPageMarginsTop {
            get {
                return ResourceManager.GetString("lblPageMarginsTop", resourceCulture);
            }
        }
        
        public static string lblPageMarginsUnit {
            get {
                return ResourceManager.GetString("lblPageMarginsUnit", resourceCulture);
            }
        }
        
        public static string lblPageOrientation {
            get {
                return ResourceManager.GetString("lblPageOrientation", resourceCulture);
            }
        }
        
        public static string lblPaperKind {
            get {
                return ResourceManager.GetString("lblPaperKind", resourceCulture);
            }
        }

        public static string lblParameters {
            get {
                return ResourceManager.GetString("lblParameters", resourceCulture);
            }
        }
        
        public static string lblParityConf {
            get {
                return ResourceManager.GetString("lblParityConf", resourceCulture);
            }
        }
        
        public static string lblPassword {
            get {
                return ResourceManager.GetString("lblPassword", resourceCulture);
            }
        }

        public static string lblPcIdenticalToPlc {
            get {
                return ResourceManager.GetString("lblPcIdenticalToPlc", resourceCulture);
            }
        }
        
        public static string lblPeriod01s {
            get {
                return ResourceManager.GetString("lblPeriod01s", resourceCulture);
            }
        }
        
        public static string lblPeriodic {
            get {
                return ResourceManager.GetString("lblPeriodic", resourceCulture);
            }
        }
        
        public static string lblPeriodicEvent {
            get {
                return ResourceManager.GetString("lblPeriodicEvent", resourceCulture);
            }
        }
        
        public static string lblPeriodicEventPeriod {
            get {
                return ResourceManager.GetString("lblPeriodicEventPeriod", resourceCulture);
            }
        }

        public static string lblPID {
            get {
                return ResourceManager.GetString("lblPID", resourceCulture);
            }
        }

        public static string lblPidAssistant {
            get {
                return ResourceManager.GetString("lblPidAssistant", resourceCulture);
            }
        }
        
        public static string lblPidStates {
            get {
                return ResourceManager.GetString("lblPidStates", resourceCulture);
            }
        }

        public static string lblPLCAppAndSWAppLevelManagementNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCAppAndSWAppLevelManagementNotCompatible", resourceCulture);
            }
        }
        
        public static string lblPLCAppLevelManagementNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCAppLevelManagementNotCompatible", resourceCulture);
            }
        }
        
        public static string lblPLCApplicationNotSynchronized {
            get {
                return ResourceManager.GetString("lblPLCApplicationNotSynchronized", resourceCulture);
            }
        }
        
        public static string lblPLCApplicationProtected {
            get {
                return ResourceManager.GetString("lblPLCApplicationProtected", resourceCulture);
            }
        }
        
        public static string lblPLCHardwareCompatible {
            get {
                return ResourceManager.GetString("lblPLCHardwareCompatible", resourceCulture);
            }
        }
        
        public static string lblPLCHardwareNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCHardwareNotCompatible", resourceCulture);
            }
        }
        
        public static string lblPLCNotProtected {
            get {
                return ResourceManager.GetString("lblPLCNotProtected", resourceCulture);
            }
        }
        
        public static string lblPLCProtectedNoPassword {
            get {
                return ResourceManager.GetString("lblPLCProtectedNoPassword", resourceCulture);
            }
        }
        
        public static string lblPleaseProvidePassword {
            get {
                return ResourceManager.GetString("lblPleaseProvidePassword", resourceCulture);
            }
        }
        
        public static string lblPleaseReferTo {
            get {
                return ResourceManager.GetString("lblPleaseReferTo", resourceCulture);
            }
        }
        
        public static string lblPolarization {
            get {
                return ResourceManager.GetString("lblPolarization", resourceCulture);
            }
        }
        
        public static string lblPowerPto {
            get {
                return ResourceManager.GetString("lblPowerPto", resourceCulture);
            }
        }

        public static string lblPreset {
            get {
                return ResourceManager.GetString("lblPreset", resourceCulture);
            }
        }
        
        public static string lblPriority {
            get {
                return ResourceManager.GetString("lblPriority", resourceCulture);
            }
        }
        
        public static string lblProbeEventWindow {
            get {
                return ResourceManager.GetString("lblProbeEventWindow", resourceCulture);
            }
        }
        
        public static string lblProductCommPorts {
            get {
                return ResourceManager.GetString("lblProductCommPorts", resourceCulture);
            }
        }

        public static string lblProductInput {
            get {
                return ResourceManager.GetString("lblProductInput", resourceCulture);
            }
        }
        
        public static string lblProductOutput {
            get {
                return ResourceManager.GetString("lblProductOutput", resourceCulture);
            }
        }
        
        public static string lblProductType {
            get {
                return ResourceManager.GetString("lblProductType", resourceCulture);
            }
        }
        
        public static string lblProgrammingProtocolEnabled {
            get {
                return ResourceManager.GetString("lblProgrammingProtocolEnabled", resourceCulture);
            }
        }
        
        public static string lblProjectNotProtected {
            get {
                return ResourceManager.GetString("lblProjectNotProtected", resourceCulture);
            }
        }
        
        public static string lblProjectProtectedDLOnly {
            get {
                return ResourceManager.GetString("lblProjectProtectedDLOnly", resourceCulture);
            }
        }
        
        public static string lblProjectProtectedViewDL {
            get {
                return ResourceManager.GetString("lblProjectProtectedViewDL", resourceCulture);
            }
        }
        
        public static string lblProportionalCoefficient {
            get {
                return ResourceManager.GetString("lblProportionalCoefficient", resourceCulture);
            }
        }
        
        public static string lblProtectedRAM {
            get {
                return ResourceManager.GetString("lblProtectedRAM", resourceCulture);
            }
        }
        
        public static string lblProtectionType {
            get {
                return ResourceManager.GetString("lblProtectionType", resourceCulture);
            }
        }
        
        public static string lblPtoCcw {
            get {
                return ResourceManager.GetString("lblPtoCcw", resourceCulture);
            }
        }
        
        public static string lblPtoCw {
            get {
                return ResourceManager.GetString("lblPtoCw", resourceCulture);
            }
        }
        
        public static string lblPtoDirection {
            get {
                return ResourceManager.GetString("lblPtoDirection", resourceCulture);
            }
        }
        
        public static string lblPtoOutputMode {
            get {
                return ResourceManager.GetString("lblPtoOutputMode", resourceCulture);
            }
        }
        
        public static string lblPtoPulse {
            get {
                return ResourceManager.GetString("lblPtoPulse", resourceCulture);
            }
        }

        public static string lblPulseGenerators {
            get {
                return ResourceManager.GetString("lblPulseGenerators", resourceCulture);
            }
        }

        public static string lblQuickSearch {
            get {
                return ResourceManager.GetString("lblQuickSearch", resourceCulture);
            }
        }
        
        public static string lblRamSynchronizedWithFlash {
            get {
                return ResourceManager.GetString("lblRamSynchronizedWithFlash", resourceCulture);
            }
        }

        public static string lblReadActualPositionPto {
            get {
                return ResourceManager.GetString("lblReadActualPositionPto", resourceCulture);
            }
        }
        
        public static string lblReadActualVelocityPto {
            get {
                return ResourceManager.GetString("lblReadActualVelocityPto", resourceCulture);
            }
        }
        
        public static string lblReadAxisErrorPto {
            get {
                return ResourceManager.GetString("lblReadAxisErrorPto", resourceCulture);
            }
        }
        
        public static string lblReadImage {
            get {
                return ResourceManager.GetString("lblReadImage", resourceCulture);
            }
        }
        
        public static string lblReadMotionStatePto {
            get {
                return ResourceManager.GetString("lblReadMotionStatePto", resourceCulture);
            }
        }
        
        public static string lblReadParameterPto {
            get {
                return ResourceManager.GetString("lblReadParameterPto", resourceCulture);
            }
        }

        public static string lblReadStsPto {
            get {
                return ResourceManager.GetString("lblReadStsPto", resourceCulture);
            }
        }

        public static string lblReadVarBasic {
            get {
                return ResourceManager.GetString("lblReadVarBasic", resourceCulture);
            }
        }

        public static string lblReflexOutput {
            get {
                return ResourceManager.GetString("lblReflexOutput", resourceCulture);
            }
        }
        
        public static string lblReflexOutputFormat {
            get {
                return ResourceManager.GetString("lblReflexOutputFormat", resourceCulture);
            }
        }
        
        public static string lblReflexOutputR {
            get {
                return ResourceManager.GetString("lblReflexOutputR", resourceCulture);
            }
        }
        
        public static string lblReflexOutputS {
            get {
                return ResourceManager.GetString("lblReflexOutputS", resourceCulture);
            }
        }

        public static string lblRegisterInputIoScannerTree {
            get {
                return ResourceManager.GetString("lblRegisterInputIoScannerTree", resourceCulture);
            }
        }
        
        public static string lblRegisterOutputIoScannerTree {
            get {
                return ResourceManager.GetString("lblRegisterOutputIoScannerTree", resourceCulture);
            }
        }
        
        public static string lblRegisters {
            get {
                return ResourceManager.GetString("lblRegisters", resourceCulture);
            }
        }
        
        public static string lblRemoteServers {
            get {
                return ResourceManager.GetString("lblRemoteServers", resourceCulture);
            }
        }
        
        public static string lblRemove {
            get {
                return ResourceManager.GetString("lblRemove", resourceCulture);
            }
        }
        
        public static string lblReset {
            get {
                return ResourceManager.GetString("lblReset", resourceCulture);
            }
        }
        
        public static string lblResetPto {
            get {
                return ResourceManager.GetString("lblResetPto", resourceCulture);
            }
        }
        
        public static string lblRestore {
            get {
                return ResourceManager.GetString("lblRestore", resourceCulture);
            }
        }
        
        public static string lblRetry {
            get {
                return ResourceManager.GetString("lblRetry", resourceCulture);
            }
        }
        
        public static string lblRtcAuto {
            get {
                return ResourceManager.GetString("lblRtcAuto", resourceCulture);
            }
        }

        public static string lblRtcConnectionFactor {
            get {
                return ResourceManager.GetString("lblRtcConnectionFactor", resourceCulture);
            }
        }

        public static string lblRTCCorrection {
            get {
                return ResourceManager.GetString("lblRTCCorrection", resourceCulture);
            }
        }

        public static string lblRtcManual {
            get {
                return ResourceManager.GetString("lblRtcManual", resourceCulture);
            }
        }
        
        public static string lblRtcPlcTimeNotUpdated {
            get {
                return ResourceManager.GetString("lblRtcPlcTimeNotUpdated", resourceCulture);
            }
        }
        
        public static string lblRunStopInput {
            get {
                return ResourceManager.GetString("lblRunStopInput", resourceCulture);
            }
        }

        public static string lblSamplingPeriod {
            get {
                return ResourceManager.GetString("lblSamplingPeriod", resourceCulture);
            }
        }

        public static string lblSamplingPeriodUnit {
            get {
                return ResourceManager.GetString("lblSamplingPeriodUnit", resourceCulture);
            }
        }
        
        public static string lblSaveSettingsPermanently {
            get {
                return ResourceManager.GetString("lblSaveSettingsPermanently", resourceCulture);
            }
        }
        
        public static string lblScanMode {
            get {
                return ResourceManager.GetString("lblScanMode", resourceCulture);
            }
        }
        
        public static string lblScanModePeriod {
            get {
                return ResourceManager.GetString("lblScanModePeriod", resourceCulture);
            }
        }
        
        public static string lblScheduleBlocks {
            get {
                return ResourceManager.GetString("lblScheduleBlocks", resourceCulture);
            }
        }
        
        public static string lblSelectFirmwareFile {
            get {
                return ResourceManager.GetString("lblSelectFirmwareFile", resourceCulture);
            }
        }
        
        public static string lblSendRecvMsgBasic {
            get {
                return ResourceManager.GetString("lblSendRecvMsgBasic", resourceCulture);
            }
        }

        public static string lblSendRecvMsgSMS {
            get {
                return ResourceManager.GetString("lblSendRecvMsgSMS", resourceCulture);
            }
        }

        public static string lblSetpoint {
            get {
                return ResourceManager.GetString("lblSetpoint", resourceCulture);
            }
        }
        
        public static string lblSetPositionPto {
            get {
                return ResourceManager.GetString("lblSetPositionPto", resourceCulture);
            }
        }
        
        public static string lblShiftBitRegisters {
            get {
                return ResourceManager.GetString("lblShiftBitRegisters", resourceCulture);
            }
        }
        
        public static string lblSize {
            get {
                return ResourceManager.GetString("lblSize", resourceCulture);
            }
        }

        public static string lblSMSAssistant {
            get {
                return ResourceManager.GetString("lblSMSAssistant", resourceCulture);
            }
        }

        public static string lblSourceFile {
            get {
                return ResourceManager.GetString("lblSourceFile", resourceCulture);
            }
        }

        public static string lblSRNumber {
            get {
                return ResourceManager.GetString("lblSRNumber", resourceCulture);
            }
        }

        public static string lblStartController {
            get {
                return ResourceManager.GetString("lblStartController", resourceCulture);
            }
        }
        
        public static string lblStartingMode {
            get {
                return ResourceManager.GetString("lblStartingMode", resourceCulture);
            }
        }
        
        public static string lblStartup {
            get {
                return ResourceManager.GetString("lblStartup", resourceCulture);
            }
        }
        
        public static string lblStatus {
            get {
                return ResourceManager.GetString("lblStatus", resourceCulture);
            }
        }
        
        public static string lblStatusAlarm {
            get {
                return ResourceManager.GetString("lblStatusAlarm", resourceCulture);
            }
        }
        
        public static string lblStep0 {
            get {
                return ResourceManager.GetString("lblStep0", resourceCulture);
            }
        }

        public static string lblStep1 {
            get {
                return ResourceManager.GetString("lblStep1", resourceCulture);
            }
        }
        
        public static string lblStep2 {
            get {
                return ResourceManager.GetString("lblStep2", resourceCulture);
            }
        }
        
        public static string lblStep3 {
            get {
                return ResourceManager.GetString("lblStep3", resourceCulture);
            }
        }
        
        public static string lblStep4 {
            get {
                return ResourceManager.GetString("lblStep4", resourceCulture);
            }
        }
        
        public static string lblStep5 {
            get {
                return ResourceManager.GetString("lblStep5", resourceCulture);
            }
        }
        
        public static string lblStep6 {
            get {
                return ResourceManager.GetString("lblStep6", resourceCulture);
            }
        }
        
        public static string lblStep7 {
            get {
                return ResourceManager.GetString("lblStep7", resourceCulture);
            }
        }

        public static string lblStepCounters {
            get {
                return ResourceManager.GetString("lblStepCounters", resourceCulture);
            }
        }
        
        public static string lblStepNumber {
            get {
                return ResourceManager.GetString("lblStepNumber", resourceCulture);
            }
        }
        
        public static string lblStopController {
            get {
                return ResourceManager.GetString("lblStopController", resourceCulture);
            }
        }
        
        public static string lblStopPto {
            get {
                return ResourceManager.GetString("lblStopPto", resourceCulture);
            }
        }

        public static string lblSubnetMask {
            get {
                return ResourceManager.GetString("lblSubnetMask", resourceCulture);
            }
        }
        
        public static string lblSubroutine {
            get {
                return ResourceManager.GetString("lblSubroutine", resourceCulture);
            }
        }
        
        public static string lblSupervisor {
            get {
                return ResourceManager.GetString("lblSupervisor", resourceCulture);
            }
        }
        
        public static string lblSystemBits {
            get {
                return ResourceManager.GetString("lblSystemBits", resourceCulture);
            }
        }
        
        public static string lblSystemWords {
            get {
                return ResourceManager.GetString("lblSystemWords", resourceCulture);
            }
        }
        
        public static string lblTH {
            get {
                return ResourceManager.GetString("lblTH", resourceCulture);
            }
        }

        public static string lblTH0 {
            get {
                return ResourceManager.GetString("lblTH0", resourceCulture);
            }
        }
        
        public static string lblTH1 {
            get {
                return ResourceManager.GetString("lblTH1", resourceCulture);
            }
        }
        
        public static string lblThresholdS0 {
            get {
                return ResourceManager.GetString("lblThresholdS0", resourceCulture);
            }
        }
        
        public static string lblThresholdS1 {
            get {
                return ResourceManager.GetString("lblThresholdS1", resourceCulture);
            }
        }
        
        public static string lblTime {
            get {
                return ResourceManager.GetString("lblTime", resourceCulture);
            }
        }
        
        public static string lblTimeBase {
            get {
                return ResourceManager.GetString("lblTimeBase", resourceCulture);
            }
        }
        
        public static string lblTimers {
            get {
                return ResourceManager.GetString("lblTimers", resourceCulture);
            }
        }
        
        public static string lblTimeWindow {
            get {
                return ResourceManager.GetString("lblTimeWindow", resourceCulture);
            }
        }
        
        public static string lblToPc {
            get {
                return ResourceManager.GetString("lblToPc", resourceCulture);
            }
        }
        
        public static string lblToSdCard {
            get {
                return ResourceManager.GetString("lblToSdCard", resourceCulture);
            }
        }
        
        public static string lblToStep {
            get {
                return ResourceManager.GetString("lblToStep", resourceCulture);
            }
        }
        
        public static string lblTouchProbePto {
            get {
                return ResourceManager.GetString("lblTouchProbePto", resourceCulture);
            }
        }
        
        public static string lblTransferFromController {
            get {
                return ResourceManager.GetString("lblTransferFromController", resourceCulture);
            }
        }
        
        public static string lblTransfertRate {
            get {
                return ResourceManager.GetString("lblTransfertRate", resourceCulture);
            }
        }

        public static string lblTrigger {
            get {
                return ResourceManager.GetString("lblTrigger", resourceCulture);
            }
        }
        
        public static string lblTriggerEvent {
            get {
                return ResourceManager.GetString("lblTriggerEvent", resourceCulture);
            }
        }
        
        public static string lblTypeOfHSC {
            get {
                return ResourceManager.GetString("lblTypeOfHSC", resourceCulture);
            }
        }

        public static string lblTypeOfPulseGenerator {
            get {
                return ResourceManager.GetString("lblTypeOfPulseGenerator", resourceCulture);
            }
        }
        
        public static string lblUnitId {
            get {
                return ResourceManager.GetString("lblUnitId", resourceCulture);
            }
        }
        
        public static string lblUpdate {
            get {
                return ResourceManager.GetString("lblUpdate", resourceCulture);
            }
        }
        
        public static string lblUploadAllowed {
            get {
                return ResourceManager.GetString("lblUploadAllowed", resourceCulture);
            }
        }
        
        public static string lblUploadMntLevelIssue2 {
            get {
                return ResourceManager.GetString("lblUploadMntLevelIssue2", resourceCulture);
            }
        }
        
        public static string lblUploadNotAllowed {
            get {
                return ResourceManager.GetString("lblUploadNotAllowed", resourceCulture);
            }
        }
        #endregion
    }
}
