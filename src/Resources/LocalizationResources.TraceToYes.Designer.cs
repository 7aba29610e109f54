namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class LocalizationResources {
        
        public static string TraceStop {
            get {
                return ResourceManager.GetString("TraceStop", resourceCulture);
            }
        }
        
        public static string TraceTimeBase {
            get {
                return ResourceManager.GetString("TraceTimeBase", resourceCulture);
            }
        }
        
        public static string TraceTimeBaseValue {
            get {
                return ResourceManager.GetString("TraceTimeBaseValue", resourceCulture);
            }
        }
        
        public static string TraceTlpChoosePath {
            get {
                return ResourceManager.GetString("TraceTlpChoosePath", resourceCulture);
            }
        }
        
        public static string TraceWindowTitle {
            get {
                return ResourceManager.GetString("TraceWindowTitle", resourceCulture);
            }
        }
        
        public static string treeMenuAddGrafcet {
            get {
                return ResourceManager.GetString("treeMenuAddGrafcet", resourceCulture);
            }
        }
        
        public static string treeMenuAddPage {
            get {
                return ResourceManager.GetString("treeMenuAddPage", resourceCulture);
            }
        }
        
        public static string treeMenuAddPou {
            get {
                return ResourceManager.GetString("treeMenuAddPou", resourceCulture);
            }
        }
        
        public static string treeMenuAddRung {
            get {
                return ResourceManager.GetString("treeMenuAddRung", resourceCulture);
            }
        }
        
        public static string treeMenuAddRungObjectsToWatchList {
            get {
                return ResourceManager.GetString("treeMenuAddRungObjectsToWatchList", resourceCulture);
            }
        }
        
        public static string treeMenuAddSubroutine {
            get {
                return ResourceManager.GetString("treeMenuAddSubroutine", resourceCulture);
            }
        }
        
        public static string treeMenuAddWatchList {
            get {
                return ResourceManager.GetString("treeMenuAddWatchList", resourceCulture);
            }
        }
        
        public static string treeMenuAssignFreePou {
            get {
                return ResourceManager.GetString("treeMenuAssignFreePou", resourceCulture);
            }
        }
        
        public static string treeMenuCompile {
            get {
                return ResourceManager.GetString("treeMenuCompile", resourceCulture);
            }
        }
        
        public static string treeMenuConvertToGrafcet {
            get {
                return ResourceManager.GetString("treeMenuConvertToGrafcet", resourceCulture);
            }
        }
        
        public static string treeMenuConvertToIlLadder {
            get {
                return ResourceManager.GetString("treeMenuConvertToIlLadder", resourceCulture);
            }
        }
        
        public static string treeMenuCopyGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuCopyGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuCopyGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuCopyGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuCopyPou {
            get {
                return ResourceManager.GetString("treeMenuCopyPou", resourceCulture);
            }
        }
        
        public static string treeMenuCopyPous {
            get {
                return ResourceManager.GetString("treeMenuCopyPous", resourceCulture);
            }
        }
        
        public static string treeMenuCopyRung {
            get {
                return ResourceManager.GetString("treeMenuCopyRung", resourceCulture);
            }
        }
        
        public static string treeMenuCopyRungs {
            get {
                return ResourceManager.GetString("treeMenuCopyRungs", resourceCulture);
            }
        }
        
        public static string treeMenuCutGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuCutGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuCutGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuCutGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuCutPou {
            get {
                return ResourceManager.GetString("treeMenuCutPou", resourceCulture);
            }
        }
        
        public static string treeMenuCutPous {
            get {
                return ResourceManager.GetString("treeMenuCutPous", resourceCulture);
            }
        }
        
        public static string treeMenuCutRung {
            get {
                return ResourceManager.GetString("treeMenuCutRung", resourceCulture);
            }
        }
        
        public static string treeMenuCutRungs {
            get {
                return ResourceManager.GetString("treeMenuCutRungs", resourceCulture);
            }
        }
        
        public static string treeMenuDeleteGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuDeleteGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuDeleteGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuDeleteGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuDeletePou {
            get {
                return ResourceManager.GetString("treeMenuDeletePou", resourceCulture);
            }
        }
        
        public static string treeMenuDeletePous {
            get {
                return ResourceManager.GetString("treeMenuDeletePous", resourceCulture);
            }
        }
        
        public static string treeMenuDeleteRung {
            get {
                return ResourceManager.GetString("treeMenuDeleteRung", resourceCulture);
            }
        }
        
        public static string treeMenuDeleteRungs {
            get {
                return ResourceManager.GetString("treeMenuDeleteRungs", resourceCulture);
            }
        }
        
        public static string treeMenuExportPage {
            get {
                return ResourceManager.GetString("treeMenuExportPage", resourceCulture);
            }
        }
        
        public static string treeMenuImportPage {
            get {
                return ResourceManager.GetString("treeMenuImportPage", resourceCulture);
            }
        }
        
        public static string treeMenuInsertGrafcet {
            get {
                return ResourceManager.GetString("treeMenuInsertGrafcet", resourceCulture);
            }
        }
        
        public static string treeMenuInsertPou {
            get {
                return ResourceManager.GetString("treeMenuInsertPou", resourceCulture);
            }
        }
        
        public static string treeMenuInsertRung {
            get {
                return ResourceManager.GetString("treeMenuInsertRung", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuMoveDownGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuMoveDownGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownPou {
            get {
                return ResourceManager.GetString("treeMenuMoveDownPou", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownPous {
            get {
                return ResourceManager.GetString("treeMenuMoveDownPous", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownRung {
            get {
                return ResourceManager.GetString("treeMenuMoveDownRung", resourceCulture);
            }
        }
        
        public static string treeMenuMoveDownRungs {
            get {
                return ResourceManager.GetString("treeMenuMoveDownRungs", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuMoveUpGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuMoveUpGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpPou {
            get {
                return ResourceManager.GetString("treeMenuMoveUpPou", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpPous {
            get {
                return ResourceManager.GetString("treeMenuMoveUpPous", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpRung {
            get {
                return ResourceManager.GetString("treeMenuMoveUpRung", resourceCulture);
            }
        }
        
        public static string treeMenuMoveUpRungs {
            get {
                return ResourceManager.GetString("treeMenuMoveUpRungs", resourceCulture);
            }
        }
        
        public static string treeMenuPasteGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuPasteGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuPasteGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuPasteGrafcetPous", resourceCulture);
            }
        }
        
        public static string treeMenuPastePou {
            get {
                return ResourceManager.GetString("treeMenuPastePou", resourceCulture);
            }
        }
        
        public static string treeMenuPastePous {
            get {
                return ResourceManager.GetString("treeMenuPastePous", resourceCulture);
            }
        }
        
        public static string treeMenuPasteRung {
            get {
                return ResourceManager.GetString("treeMenuPasteRung", resourceCulture);
            }
        }
        
        public static string treeMenuPasteRungs {
            get {
                return ResourceManager.GetString("treeMenuPasteRungs", resourceCulture);
            }
        }
        
        public static string treeMenuRemoveDevice {
            get {
                return ResourceManager.GetString("treeMenuRemoveDevice", resourceCulture);
            }
        }
        
        public static string treeMenuRemovePage {
            get {
                return ResourceManager.GetString("treeMenuRemovePage", resourceCulture);
            }
        }
        
        public static string treeMenuRemoveWatchList {
            get {
                return ResourceManager.GetString("treeMenuRemoveWatchList", resourceCulture);
            }
        }
        
        public static string treeMenuRenameButton {
            get {
                return ResourceManager.GetString("treeMenuRenameButton", resourceCulture);
            }
        }
        
        public static string treeMenuRenameDevice {
            get {
                return ResourceManager.GetString("treeMenuRenameDevice", resourceCulture);
            }
        }
        
        public static string treeMenuRenameGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuRenameGrafcetPou", resourceCulture);
            }
        }
        
        public static string treeMenuRenameGrafcetStepPou {
            get {
                return ResourceManager.GetString("treeMenuRenameGrafcetStepPou", resourceCulture);
            }
        }
        
        public static string treeMenuRenamePage {
            get {
                return ResourceManager.GetString("treeMenuRenamePage", resourceCulture);
            }
        }
        
        public static string treeMenuRenamePou {
            get {
                return ResourceManager.GetString("treeMenuRenamePou", resourceCulture);
            }
        }
        
        public static string treeMenuRenameRung {
            get {
                return ResourceManager.GetString("treeMenuRenameRung", resourceCulture);
            }
        }
        
        public static string treeMenuRenameTransitionRung {
            get {
                return ResourceManager.GetString("treeMenuRenameTransitionRung", resourceCulture);
            }
        }
        
        public static string treeMenuRenameWatchList {
            get {
                return ResourceManager.GetString("treeMenuRenameWatchList", resourceCulture);
            }
        }
        
        public static string treeMenuUnassignFreePou {
            get {
                return ResourceManager.GetString("treeMenuUnassignFreePou", resourceCulture);
            }
        }
        
        public static string treeviewEventTemplate {
            get {
                return ResourceManager.GetString("treeviewEventTemplate", resourceCulture);
            }
        }
        
        public static string TxtExtensionFilter {
            get {
                return ResourceManager.GetString("TxtExtensionFilter", resourceCulture);
            }
        }
        
        public static string UndefinedValueForEnumErrorMessage {
            get {
                return ResourceManager.GetString("UndefinedValueForEnumErrorMessage", resourceCulture);
            }
        }
        
        public static string UndoOnlineModif {
            get {
                return ResourceManager.GetString("UndoOnlineModif", resourceCulture);
            }
        }
        
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        public static string UnforceTooltip {
            get {
                return ResourceManager.GetString("UnforceTooltip", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string UnlockProjectProtectionTooltip {
            get {
                return ResourceManager.GetString("UnlockProjectProtectionTooltip", resourceCulture);
            }
        }
        
        public static string UpdateFwNow {
            get {
                return ResourceManager.GetString("UpdateFwNow", resourceCulture);
            }
        }
        
        public static string UploadQuestionMsg {
            get {
                return ResourceManager.GetString("UploadQuestionMsg", resourceCulture);
            }
        }
        
        public static string UsedAmpsHeader {
            get {
                return ResourceManager.GetString("UsedAmpsHeader", resourceCulture);
            }
        }
        
        public static string ValMax {
            get {
                return ResourceManager.GetString("ValMax", resourceCulture);
            }
        }
        
        public static string ValMin {
            get {
                return ResourceManager.GetString("ValMin", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueWithColon {
            get {
                return ResourceManager.GetString("ValueWithColon", resourceCulture);
            }
        }
        
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        public static string VariableWithColon {
            get {
                return ResourceManager.GetString("VariableWithColon", resourceCulture);
            }
        }
        
        public static string WarnCatalogReloading {
            get {
                return ResourceManager.GetString("WarnCatalogReloading", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WarningPopupTitle {
            get {
                return ResourceManager.GetString("WarningPopupTitle", resourceCulture);
            }
        }
        
        public static string warningResistanceNTCAssistant {
            get {
                return ResourceManager.GetString("warningResistanceNTCAssistant", resourceCulture);
            }
        }
        
        public static string WarnUserCpuRisk {
            get {
                return ResourceManager.GetString("WarnUserCpuRisk", resourceCulture);
            }
        }
        
        public static string watchListContextMenuRemoveSelectedObject {
            get {
                return ResourceManager.GetString("watchListContextMenuRemoveSelectedObject", resourceCulture);
            }
        }
        
        public static string watchListForce {
            get {
                return ResourceManager.GetString("watchListForce", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string Word {
            get {
                return ResourceManager.GetString("Word", resourceCulture);
            }
        }
        
        public static string Write0Tooltip {
            get {
                return ResourceManager.GetString("Write0Tooltip", resourceCulture);
            }
        }
        
        public static string Write1Tooltip {
            get {
                return ResourceManager.GetString("Write1Tooltip", resourceCulture);
            }
        }
        
        public static string WriteAcces {
            get {
                return ResourceManager.GetString("WriteAcces", resourceCulture);
            }
        }
        
        public static string WriteAccessPropertyName {
            get {
                return ResourceManager.GetString("WriteAccessPropertyName", resourceCulture);
            }
        }
        
        public static string writeReadVarBasicToolTip {
            get {
                return ResourceManager.GetString("writeReadVarBasicToolTip", resourceCulture);
            }
        }
        
        public static string writeVarBasicToolTip {
            get {
                return ResourceManager.GetString("writeVarBasicToolTip", resourceCulture);
            }
        }
        
        public static string XorHeader {
            get {
                return ResourceManager.GetString("XorHeader", resourceCulture);
            }
        }
        
        public static string XorHeaderTooltip {
            get {
                return ResourceManager.GetString("XorHeaderTooltip", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
