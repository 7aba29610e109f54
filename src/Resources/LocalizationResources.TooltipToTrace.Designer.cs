namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
        public static string tooltipAsianSet2_NewCoil {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCoil", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewContactOr {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewContactOr", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewFunctionBlock {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewFunctionBlock", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewInstruction {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewInstruction", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipBranchingModeOff {
            get {
                return ResourceManager.GetString("tooltipBranchingModeOff", resourceCulture);
            }
        }
        
        public static string tooltipBranchingModeOn {
            get {
                return ResourceManager.GetString("tooltipBranchingModeOn", resourceCulture);
            }
        }
        
        public static string tooltipCannotEditGrafcet {
            get {
                return ResourceManager.GetString("tooltipCannotEditGrafcet", resourceCulture);
            }
        }
        
        public static string tooltipCannotEditRung {
            get {
                return ResourceManager.GetString("tooltipCannotEditRung", resourceCulture);
            }
        }
        
        public static string tooltipCoil {
            get {
                return ResourceManager.GetString("tooltipCoil", resourceCulture);
            }
        }
        
        public static string tooltipCollapseRung {
            get {
                return ResourceManager.GetString("tooltipCollapseRung", resourceCulture);
            }
        }
        
        public static string tooltipCom {
            get {
                return ResourceManager.GetString("tooltipCom", resourceCulture);
            }
        }
        
        public static string ToolTipComment {
            get {
                return ResourceManager.GetString("ToolTipComment", resourceCulture);
            }
        }
        
        public static string tooltipComparison {
            get {
                return ResourceManager.GetString("tooltipComparison", resourceCulture);
            }
        }
        
        public static string ToolTipConfiguration {
            get {
                return ResourceManager.GetString("ToolTipConfiguration", resourceCulture);
            }
        }
        
        public static string ToolTipConfigured {
            get {
                return ResourceManager.GetString("ToolTipConfigured", resourceCulture);
            }
        }
        
        public static string ToolTipConfPreset {
            get {
                return ResourceManager.GetString("ToolTipConfPreset", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenActivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenActivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenAddress {
            get {
                return ResourceManager.GetString("ToolTipConfScreenAddress", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenB {
            get {
                return ResourceManager.GetString("ToolTipConfScreenB", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenBUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenBUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenConfiguration {
            get {
                return ResourceManager.GetString("ToolTipConfScreenConfiguration", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenDeactivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenDeactivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFallBackValue {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFallBackValue", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFilter {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFilter", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFiltering {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFiltering", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFilterUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFilterUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenLatch {
            get {
                return ResourceManager.GetString("ToolTipConfScreenLatch", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenMax {
            get {
                return ResourceManager.GetString("ToolTipConfScreenMax", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenMin {
            get {
                return ResourceManager.GetString("ToolTipConfScreenMin", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenPriority {
            get {
                return ResourceManager.GetString("ToolTipConfScreenPriority", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenR {
            get {
                return ResourceManager.GetString("ToolTipConfScreenR", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenReactivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenReactivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenRUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenRUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenRunStop {
            get {
                return ResourceManager.GetString("ToolTipConfScreenRunStop", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSampling {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSampling", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenScope {
            get {
                return ResourceManager.GetString("ToolTipConfScreenScope", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSelectedType {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSelectedType", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSrNumber {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSrNumber", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenStatus {
            get {
                return ResourceManager.GetString("ToolTipConfScreenStatus", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenT {
            get {
                return ResourceManager.GetString("ToolTipConfScreenT", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenTUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenTUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenType {
            get {
                return ResourceManager.GetString("ToolTipConfScreenType", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUsed {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUsed", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUsedBy {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUsedBy", resourceCulture);
            }
        }
        
        public static string ToolTipConfUsed {
            get {
                return ResourceManager.GetString("ToolTipConfUsed", resourceCulture);
            }
        }
        
        public static string tooltipContact {
            get {
                return ResourceManager.GetString("tooltipContact", resourceCulture);
            }
        }
        
        public static string tooltipConversionIlToLadder {
            get {
                return ResourceManager.GetString("tooltipConversionIlToLadder", resourceCulture);
            }
        }
        
        public static string tooltipConversionLadderToIl {
            get {
                return ResourceManager.GetString("tooltipConversionLadderToIl", resourceCulture);
            }
        }
        
        public static string tooltipCounter {
            get {
                return ResourceManager.GetString("tooltipCounter", resourceCulture);
            }
        }
        
        public static string tooltipCreateRung {
            get {
                return ResourceManager.GetString("tooltipCreateRung", resourceCulture);
            }
        }
        
        public static string ToolTipCurrent {
            get {
                return ResourceManager.GetString("ToolTipCurrent", resourceCulture);
            }
        }
        
        public static string ToolTipDec {
            get {
                return ResourceManager.GetString("ToolTipDec", resourceCulture);
            }
        }
        
        public static string ToolTipDelay {
            get {
                return ResourceManager.GetString("ToolTipDelay", resourceCulture);
            }
        }
        
        public static string tooltipDeleteRung {
            get {
                return ResourceManager.GetString("tooltipDeleteRung", resourceCulture);
            }
        }
        
        public static string TooltipDeleteRungOnlineFLRestriction {
            get {
                return ResourceManager.GetString("TooltipDeleteRungOnlineFLRestriction", resourceCulture);
            }
        }
        
        public static string ToolTipDistance {
            get {
                return ResourceManager.GetString("ToolTipDistance", resourceCulture);
            }
        }
        
        public static string ToolTipDone {
            get {
                return ResourceManager.GetString("ToolTipDone", resourceCulture);
            }
        }
        
        public static string ToolTipDoubleWord {
            get {
                return ResourceManager.GetString("ToolTipDoubleWord", resourceCulture);
            }
        }
        
        public static string TooltipDownloadMetadataFLRestriction {
            get {
                return ResourceManager.GetString("TooltipDownloadMetadataFLRestriction", resourceCulture);
            }
        }
        
        public static string tooltipDrawWire {
            get {
                return ResourceManager.GetString("tooltipDrawWire", resourceCulture);
            }
        }
        
        public static string tooltipDrum {
            get {
                return ResourceManager.GetString("tooltipDrum", resourceCulture);
            }
        }
        
        public static string ToolTipDutyCycle {
            get {
                return ResourceManager.GetString("ToolTipDutyCycle", resourceCulture);
            }
        }
        
        public static string tooltipEnd {
            get {
                return ResourceManager.GetString("tooltipEnd", resourceCulture);
            }
        }
        
        public static string tooltipEndCn {
            get {
                return ResourceManager.GetString("tooltipEndCn", resourceCulture);
            }
        }
        
        public static string ToolTipEquUsed {
            get {
                return ResourceManager.GetString("ToolTipEquUsed", resourceCulture);
            }
        }
        
        public static string tooltipEraseWire {
            get {
                return ResourceManager.GetString("tooltipEraseWire", resourceCulture);
            }
        }
        
        public static string tooltipEthernetIpAvailableFL32AndHigher {
            get {
                return ResourceManager.GetString("tooltipEthernetIpAvailableFL32AndHigher", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_Assignment {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_Assignment", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_CloseBranch {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_CloseBranch", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_NormallyCloseContact {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_NormallyCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_NormallyOpenContact {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_NormallyOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_OpenBranch {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_OpenBranch", resourceCulture);
            }
        }
        
        public static string ToolTipEvent {
            get {
                return ResourceManager.GetString("ToolTipEvent", resourceCulture);
            }
        }
        
        public static string tooltipFallingEdge {
            get {
                return ResourceManager.GetString("tooltipFallingEdge", resourceCulture);
            }
        }
        
        public static string tooltipFastCounter {
            get {
                return ResourceManager.GetString("tooltipFastCounter", resourceCulture);
            }
        }
        
        public static string tooltipFrequencyGenerator {
            get {
                return ResourceManager.GetString("tooltipFrequencyGenerator", resourceCulture);
            }
        }
        
        public static string tooltipFunctionBlocks {
            get {
                return ResourceManager.GetString("tooltipFunctionBlocks", resourceCulture);
            }
        }
        
        public static string TooltipGoBackGrafcetView {
            get {
                return ResourceManager.GetString("TooltipGoBackGrafcetView", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStep {
            get {
                return ResourceManager.GetString("tooltipGrafcetStep", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepActivationCoil {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepActivationCoil", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepDeactivationCoil {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepDeactivationCoil", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepPouError {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouError", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepPouValid {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouValid", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepPouWarning {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouWarning", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetStepPouWithNoCode {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouWithNoCode", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetTransitionRungDefault {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungDefault", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetTransitionRungError {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungError", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetTransitionRungValid {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungValid", resourceCulture);
            }
        }
        
        public static string tooltipGrafcetTransitionRungWarning {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungWarning", resourceCulture);
            }
        }
        
        public static string ToolTipGridBase {
            get {
                return ResourceManager.GetString("ToolTipGridBase", resourceCulture);
            }
        }
        
        public static string tooltipHaltPto {
            get {
                return ResourceManager.GetString("tooltipHaltPto", resourceCulture);
            }
        }
        
        public static string tooltipHighSpeedCounter {
            get {
                return ResourceManager.GetString("tooltipHighSpeedCounter", resourceCulture);
            }
        }
        
        public static string tooltipHomePto {
            get {
                return ResourceManager.GetString("tooltipHomePto", resourceCulture);
            }
        }
        
        public static string tooltipIncreaseColumnCount {
            get {
                return ResourceManager.GetString("tooltipIncreaseColumnCount", resourceCulture);
            }
        }
        
        public static string ToolTipInputs {
            get {
                return ResourceManager.GetString("ToolTipInputs", resourceCulture);
            }
        }
        
        public static string tooltipInsertRung {
            get {
                return ResourceManager.GetString("tooltipInsertRung", resourceCulture);
            }
        }
        
        public static string ToolTipIsRetentive {
            get {
                return ResourceManager.GetString("ToolTipIsRetentive", resourceCulture);
            }
        }
        
        public static string ToolTipJerkRatio {
            get {
                return ResourceManager.GetString("ToolTipJerkRatio", resourceCulture);
            }
        }
        
        public static string tooltipJump {
            get {
                return ResourceManager.GetString("tooltipJump", resourceCulture);
            }
        }
        
        public static string tooltipJumpCn {
            get {
                return ResourceManager.GetString("tooltipJumpCn", resourceCulture);
            }
        }
        
        public static string tooltipLine {
            get {
                return ResourceManager.GetString("tooltipLine", resourceCulture);
            }
        }
        
        public static string tooltipMessage {
            get {
                return ResourceManager.GetString("tooltipMessage", resourceCulture);
            }
        }
        
        public static string tooltipMessageBlock {
            get {
                return ResourceManager.GetString("tooltipMessageBlock", resourceCulture);
            }
        }
        
        public static string tooltipModbusMappingAvailableFL32AndHigher {
            get {
                return ResourceManager.GetString("tooltipModbusMappingAvailableFL32AndHigher", resourceCulture);
            }
        }
        
        public static string tooltipModulationPulse {
            get {
                return ResourceManager.GetString("tooltipModulationPulse", resourceCulture);
            }
        }
        
        public static string tooltipMotionTaskPto {
            get {
                return ResourceManager.GetString("tooltipMotionTaskPto", resourceCulture);
            }
        }
        
        public static string tooltipMotionTaskTables {
            get {
                return ResourceManager.GetString("tooltipMotionTaskTables", resourceCulture);
            }
        }
        
        public static string tooltipMoveAbsolutePto {
            get {
                return ResourceManager.GetString("tooltipMoveAbsolutePto", resourceCulture);
            }
        }
        
        public static string tooltipMoveRelativePto {
            get {
                return ResourceManager.GetString("tooltipMoveRelativePto", resourceCulture);
            }
        }
        
        public static string tooltipMoveVelocityPto {
            get {
                return ResourceManager.GetString("tooltipMoveVelocityPto", resourceCulture);
            }
        }
        
        public static string tooltipNegatedCoil {
            get {
                return ResourceManager.GetString("tooltipNegatedCoil", resourceCulture);
            }
        }
        
        public static string tooltipNegatedContact {
            get {
                return ResourceManager.GetString("tooltipNegatedContact", resourceCulture);
            }
        }
        
        public static string ToolTipNetworkObjectFallback {
            get {
                return ResourceManager.GetString("ToolTipNetworkObjectFallback", resourceCulture);
            }
        }
        
        public static string ToolTipNextStep {
            get {
                return ResourceManager.GetString("ToolTipNextStep", resourceCulture);
            }
        }
        
        public static string tooltipNot {
            get {
                return ResourceManager.GetString("tooltipNot", resourceCulture);
            }
        }
        
        public static string tooltipObjectConfigured {
            get {
                return ResourceManager.GetString("tooltipObjectConfigured", resourceCulture);
            }
        }
        
        public static string tooltipOpen {
            get {
                return ResourceManager.GetString("tooltipOpen", resourceCulture);
            }
        }
        
        public static string tooltipOperation {
            get {
                return ResourceManager.GetString("tooltipOperation", resourceCulture);
            }
        }
        
        public static string tooltipOther {
            get {
                return ResourceManager.GetString("tooltipOther", resourceCulture);
            }
        }
        
        public static string ToolTipOutputBit {
            get {
                return ResourceManager.GetString("ToolTipOutputBit", resourceCulture);
            }
        }
        
        public static string ToolTipPid {
            get {
                return ResourceManager.GetString("ToolTipPid", resourceCulture);
            }
        }
        
        public static string ToolTipPos {
            get {
                return ResourceManager.GetString("ToolTipPos", resourceCulture);
            }
        }
        
        public static string tooltipPowerPto {
            get {
                return ResourceManager.GetString("tooltipPowerPto", resourceCulture);
            }
        }
        
        public static string ToolTipPreset {
            get {
                return ResourceManager.GetString("ToolTipPreset", resourceCulture);
            }
        }
        
        public static string tooltipPtoObjectUsedInMotionTable {
            get {
                return ResourceManager.GetString("tooltipPtoObjectUsedInMotionTable", resourceCulture);
            }
        }
        
        public static string ToolTipPtoType {
            get {
                return ResourceManager.GetString("ToolTipPtoType", resourceCulture);
            }
        }
        
        public static string tooltipPulse {
            get {
                return ResourceManager.GetString("tooltipPulse", resourceCulture);
            }
        }
        
        public static string tooltipReadActualPositionPto {
            get {
                return ResourceManager.GetString("tooltipReadActualPositionPto", resourceCulture);
            }
        }
        
        public static string tooltipReadActualVelocityPto {
            get {
                return ResourceManager.GetString("tooltipReadActualVelocityPto", resourceCulture);
            }
        }
        
        public static string tooltipReadAxisErrorPto {
            get {
                return ResourceManager.GetString("tooltipReadAxisErrorPto", resourceCulture);
            }
        }
        
        public static string tooltipReadMotionStatePto {
            get {
                return ResourceManager.GetString("tooltipReadMotionStatePto", resourceCulture);
            }
        }
        
        public static string tooltipReadParameterPto {
            get {
                return ResourceManager.GetString("tooltipReadParameterPto", resourceCulture);
            }
        }
        
        public static string tooltipReadStsPto {
            get {
                return ResourceManager.GetString("tooltipReadStsPto", resourceCulture);
            }
        }
        
        public static string tooltipReadVarBasic {
            get {
                return ResourceManager.GetString("tooltipReadVarBasic", resourceCulture);
            }
        }
        
        public static string tooltipReduceColumnCount {
            get {
                return ResourceManager.GetString("tooltipReduceColumnCount", resourceCulture);
            }
        }
        
        public static string tooltipRegister {
            get {
                return ResourceManager.GetString("tooltipRegister", resourceCulture);
            }
        }
        
        public static string tooltipResetCoil {
            get {
                return ResourceManager.GetString("tooltipResetCoil", resourceCulture);
            }
        }
        
        public static string tooltipResetPto {
            get {
                return ResourceManager.GetString("tooltipResetPto", resourceCulture);
            }
        }
        
        public static string tooltipRisingEdge {
            get {
                return ResourceManager.GetString("tooltipRisingEdge", resourceCulture);
            }
        }
        
        public static string tooltipRungErrorStatus {
            get {
                return ResourceManager.GetString("tooltipRungErrorStatus", resourceCulture);
            }
        }
        
        public static string tooltipRungGreenStatus {
            get {
                return ResourceManager.GetString("tooltipRungGreenStatus", resourceCulture);
            }
        }
        
        public static string tooltipRungInfoStatus {
            get {
                return ResourceManager.GetString("tooltipRungInfoStatus", resourceCulture);
            }
        }
        
        public static string tooltipRungLabel {
            get {
                return ResourceManager.GetString("tooltipRungLabel", resourceCulture);
            }
        }
        
        public static string tooltipRungWarningStatus {
            get {
                return ResourceManager.GetString("tooltipRungWarningStatus", resourceCulture);
            }
        }
        
        public static string ToolTipS0 {
            get {
                return ResourceManager.GetString("ToolTipS0", resourceCulture);
            }
        }
        
        public static string ToolTipS1 {
            get {
                return ResourceManager.GetString("ToolTipS1", resourceCulture);
            }
        }
        
        public static string ToolTipSCHEndDay {
            get {
                return ResourceManager.GetString("ToolTipSCHEndDay", resourceCulture);
            }
        }
        
        public static string ToolTipSCHEndMonth {
            get {
                return ResourceManager.GetString("ToolTipSCHEndMonth", resourceCulture);
            }
        }
        
        public static string ToolTipSCHEndTime {
            get {
                return ResourceManager.GetString("ToolTipSCHEndTime", resourceCulture);
            }
        }
        
        public static string ToolTipSCHFriday {
            get {
                return ResourceManager.GetString("ToolTipSCHFriday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHMonday {
            get {
                return ResourceManager.GetString("ToolTipSCHMonday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHSaturday {
            get {
                return ResourceManager.GetString("ToolTipSCHSaturday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHStartTime {
            get {
                return ResourceManager.GetString("ToolTipSCHStartTime", resourceCulture);
            }
        }
        
        public static string ToolTipSCHSunday {
            get {
                return ResourceManager.GetString("ToolTipSCHSunday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHThursday {
            get {
                return ResourceManager.GetString("ToolTipSCHThursday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHTuesday {
            get {
                return ResourceManager.GetString("ToolTipSCHTuesday", resourceCulture);
            }
        }
        
        public static string ToolTipSCHWednesday {
            get {
                return ResourceManager.GetString("ToolTipSCHWednesday", resourceCulture);
            }
        }
        
        public static string tooltipSelectionMode {
            get {
                return ResourceManager.GetString("tooltipSelectionMode", resourceCulture);
            }
        }
        
        public static string tooltipSendRecvMsgBasic {
            get {
                return ResourceManager.GetString("tooltipSendRecvMsgBasic", resourceCulture);
            }
        }
        
        public static string tooltipSendRecvSMS {
            get {
                return ResourceManager.GetString("tooltipSendRecvSMS", resourceCulture);
            }
        }
        
        public static string tooltipSetCoil {
            get {
                return ResourceManager.GetString("tooltipSetCoil", resourceCulture);
            }
        }
        
        public static string tooltipSetPositionPto {
            get {
                return ResourceManager.GetString("tooltipSetPositionPto", resourceCulture);
            }
        }
        
        public static string tooltipShiftBitRegister {
            get {
                return ResourceManager.GetString("tooltipShiftBitRegister", resourceCulture);
            }
        }
        
        public static string tooltipShort {
            get {
                return ResourceManager.GetString("tooltipShort", resourceCulture);
            }
        }
        
        public static string ToolTipSoftwareObject {
            get {
                return ResourceManager.GetString("ToolTipSoftwareObject", resourceCulture);
            }
        }
        
        public static string ToolTipStartDay {
            get {
                return ResourceManager.GetString("ToolTipStartDay", resourceCulture);
            }
        }
        
        public static string ToolTipStartMonth {
            get {
                return ResourceManager.GetString("ToolTipStartMonth", resourceCulture);
            }
        }
        
        public static string tooltipStepCounter {
            get {
                return ResourceManager.GetString("tooltipStepCounter", resourceCulture);
            }
        }
        
        public static string ToolTipStepNumber {
            get {
                return ResourceManager.GetString("ToolTipStepNumber", resourceCulture);
            }
        }
        
        public static string tooltipStopPto {
            get {
                return ResourceManager.GetString("tooltipStopPto", resourceCulture);
            }
        }
        
        public static string ToolTipSymbol {
            get {
                return ResourceManager.GetString("ToolTipSymbol", resourceCulture);
            }
        }
        
        public static string ToolTipSymbolSymbolInUse {
            get {
                return ResourceManager.GetString("ToolTipSymbolSymbolInUse", resourceCulture);
            }
        }
        
        public static string ToolTipT {
            get {
                return ResourceManager.GetString("ToolTipT", resourceCulture);
            }
        }
        
        public static string ToolTipTimeBase {
            get {
                return ResourceManager.GetString("ToolTipTimeBase", resourceCulture);
            }
        }
        
        public static string tooltipTimer {
            get {
                return ResourceManager.GetString("tooltipTimer", resourceCulture);
            }
        }
        
        public static string tooltipTouchProbePto {
            get {
                return ResourceManager.GetString("tooltipTouchProbePto", resourceCulture);
            }
        }
        
        public static string ToolTipType {
            get {
                return ResourceManager.GetString("ToolTipType", resourceCulture);
            }
        }
        
        public static string ToolTipUsed {
            get {
                return ResourceManager.GetString("ToolTipUsed", resourceCulture);
            }
        }
        
        public static string ToolTipValue {
            get {
                return ResourceManager.GetString("ToolTipValue", resourceCulture);
            }
        }
        
        public static string ToolTipVel {
            get {
                return ResourceManager.GetString("ToolTipVel", resourceCulture);
            }
        }
        
        public static string tooltipWriteParameterPto {
            get {
                return ResourceManager.GetString("tooltipWriteParameterPto", resourceCulture);
            }
        }
        
        public static string tooltipWriteReadVarBasic {
            get {
                return ResourceManager.GetString("tooltipWriteReadVarBasic", resourceCulture);
            }
        }
        
        public static string tooltipWriteVarBasic {
            get {
                return ResourceManager.GetString("tooltipWriteVarBasic", resourceCulture);
            }
        }
        
        public static string tooltipXor {
            get {
                return ResourceManager.GetString("tooltipXor", resourceCulture);
            }
        }
        
        public static string tooltipXorf {
            get {
                return ResourceManager.GetString("tooltipXorf", resourceCulture);
            }
        }
        
        public static string tooltipXorn {
            get {
                return ResourceManager.GetString("tooltipXorn", resourceCulture);
            }
        }
        
        public static string tooltipXorr {
            get {
                return ResourceManager.GetString("tooltipXorr", resourceCulture);
            }
        }
        
        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }
        
        public static string TraceAutoRangeOrdinate {
            get {
                return ResourceManager.GetString("TraceAutoRangeOrdinate", resourceCulture);
            }
        }
        
        public static string TraceBinaryData {
            get {
                return ResourceManager.GetString("TraceBinaryData", resourceCulture);
            }
        }
        
        public static string TraceBtnExportDatas {
            get {
                return ResourceManager.GetString("TraceBtnExportDatas", resourceCulture);
            }
        }
        
        public static string TraceExportData {
            get {
                return ResourceManager.GetString("TraceExportData", resourceCulture);
            }
        }
        
        public static string TraceExportDatasTitle {
            get {
                return ResourceManager.GetString("TraceExportDatasTitle", resourceCulture);
            }
        }
        
        public static string TraceExportFileAlreadyExistsMessage {
            get {
                return ResourceManager.GetString("TraceExportFileAlreadyExistsMessage", resourceCulture);
            }
        }
        
        public static string TraceExportFileAlreadyExistsTitle {
            get {
                return ResourceManager.GetString("TraceExportFileAlreadyExistsTitle", resourceCulture);
            }
        }
        
        public static string TraceLabelExportDatas {
            get {
                return ResourceManager.GetString("TraceLabelExportDatas", resourceCulture);
            }
        }
        
        public static string TraceLabelExportFileName {
            get {
                return ResourceManager.GetString("TraceLabelExportFileName", resourceCulture);
            }
        }
        
        public static string TraceLimitExceedToolTip {
            get {
                return ResourceManager.GetString("TraceLimitExceedToolTip", resourceCulture);
            }
        }
        
        public static string TraceMaximum {
            get {
                return ResourceManager.GetString("TraceMaximum", resourceCulture);
            }
        }
        
        public static string TraceMinimum {
            get {
                return ResourceManager.GetString("TraceMinimum", resourceCulture);
            }
        }
        
        public static string TraceOrdinateIsNotANumber {
            get {
                return ResourceManager.GetString("TraceOrdinateIsNotANumber", resourceCulture);
            }
        }
        
        public static string TraceOrdinateMinHigherThanMax {
            get {
                return ResourceManager.GetString("TraceOrdinateMinHigherThanMax", resourceCulture);
            }
        }
        
        public static string TraceRealData {
            get {
                return ResourceManager.GetString("TraceRealData", resourceCulture);
            }
        }
        
        public static string TraceRecordingTime {
            get {
                return ResourceManager.GetString("TraceRecordingTime", resourceCulture);
            }
        }
        
        public static string TraceReset {
            get {
                return ResourceManager.GetString("TraceReset", resourceCulture);
            }
        }
        
        public static string TraceSaveBeforeClosing {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosing", resourceCulture);
            }
        }
        
        public static string TraceSaveBeforeClosingTitle {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosingTitle", resourceCulture);
            }
        }
        
        public static string TraceStart {
            get {
                return ResourceManager.GetString("TraceStart", resourceCulture);
            }
        }
        
        public static string TraceStartingPlcTime {
            get {
                return ResourceManager.GetString("TraceStartingPlcTime", resourceCulture);
            }
        }
        
        public static string TraceStartingRelativeTime {
            get {
                return ResourceManager.GetString("TraceStartingRelativeTime", resourceCulture);
            }
        }
        
        public static string TraceStartingTime {
            get {
                return ResourceManager.GetString("TraceStartingTime", resourceCulture);
            }
        }
    }
}
