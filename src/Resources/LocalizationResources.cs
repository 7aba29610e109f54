namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class LocalizationResources {

        /// <summary>
        ///   Looks up a localized string similar to Break Application if No Response(s) After (s).
        /// </summary>
        public static string labelBreakTimeout {
            get {
                return ResourceManager.GetString("labelBreakTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cell number.
        /// </summary>
        public static string labelCellNumber {
            get {
                return ResourceManager.GetString("labelCellNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are about to change the language, confirm?.
        /// </summary>
        public static string labelChangeLanguageWarning {
            get {
                return ResourceManager.GetString("labelChangeLanguageWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string labelCity {
            get {
                return ResourceManager.GetString("labelCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code Page.
        /// </summary>
        public static string labelCodepageCsv {
            get {
                return ResourceManager.GetString("labelCodepageCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Comments.
        /// </summary>
        public static string labelCommentsCrossRef {
            get {
                return ResourceManager.GetString("labelCommentsCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Logo.
        /// </summary>
        public static string labelCompanyLogo {
            get {
                return ResourceManager.GetString("labelCompanyLogo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company Name.
        /// </summary>
        public static string labelCompanyName {
            get {
                return ResourceManager.GetString("labelCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On Strobing.
        /// </summary>
        public static string labelComplementary {
            get {
                return ResourceManager.GetString("labelComplementary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country.
        /// </summary>
        public static string labelCountry {
            get {
                return ResourceManager.GetString("labelCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Bits.
        /// </summary>
        public static string labelDataBits {
            get {
                return ResourceManager.GetString("labelDataBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string labelDescription {
            get {
                return ResourceManager.GetString("labelDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        public static string labelEmail {
            get {
                return ResourceManager.GetString("labelEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Escape Chars.
        /// </summary>
        public static string labelEscapeChars {
            get {
                return ResourceManager.GetString("labelEscapeChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Directory.
        /// </summary>
        public static string labelExportDirectoryCsv {
            get {
                return ResourceManager.GetString("labelExportDirectoryCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Extension File.
        /// </summary>
        public static string labelExportExtensionFileCsv {
            get {
                return ResourceManager.GetString("labelExportExtensionFileCsv", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Export File.
        /// </summary>
        public static string labelExportFileCsv {
            get {
                return ResourceManager.GetString("labelExportFileCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string labelFindCrossRef {
            get {
                return ResourceManager.GetString("labelFindCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First ending character.
        /// </summary>
        public static string labelFirstEndCharacter {
            get {
                return ResourceManager.GetString("labelFirstEndCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Name.
        /// </summary>
        public static string labelFirstName {
            get {
                return ResourceManager.GetString("labelFirstName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed Frame Length (Chars).
        /// </summary>
        public static string labelFrameLengthReceived {
            get {
                return ResourceManager.GetString("labelFrameLengthReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frame Received Timeout (ms).
        /// </summary>
        public static string labelFrameReceivedTimeout {
            get {
                return ResourceManager.GetString("labelFrameReceivedTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Comments.
        /// </summary>
        public static string labelIncludeCommentsCsv {
            get {
                return ResourceManager.GetString("labelIncludeCommentsCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Headers.
        /// </summary>
        public static string labelIncludeHeadersCsv {
            get {
                return ResourceManager.GetString("labelIncludeHeadersCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Includes.
        /// </summary>
        public static string labelIncludesCsv {
            get {
                return ResourceManager.GetString("labelIncludesCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialization Command.
        /// </summary>
        public static string labelInitCmd {
            get {
                return ResourceManager.GetString("labelInitCmd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep default Modbus parameters.
        /// </summary>
        public static string labelKeepModbusParam {
            get {
                return ResourceManager.GetString("labelKeepModbusParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        public static string labelLanguage {
            get {
                return ResourceManager.GetString("labelLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string labelLastName {
            get {
                return ResourceManager.GetString("labelLastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main.
        /// </summary>
        public static string labelMain {
            get {
                return ResourceManager.GetString("labelMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem.
        /// </summary>
        public static string labelModem {
            get {
                return ResourceManager.GetString("labelModem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parity.
        /// </summary>
        public static string labelParity {
            get {
                return ResourceManager.GetString("labelParity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phone Number.
        /// </summary>
        public static string labelPhoneNumber {
            get {
                return ResourceManager.GetString("labelPhoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Photo.
        /// </summary>
        public static string labelPhoto {
            get {
                return ResourceManager.GetString("labelPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Physical Medium.
        /// </summary>
        public static string labelPhysicalMedium {
            get {
                return ResourceManager.GetString("labelPhysicalMedium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PID Type.
        /// </summary>
        public static string labelPIDType {
            get {
                return ResourceManager.GetString("labelPIDType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Polarization.
        /// </summary>
        public static string labelPolarization {
            get {
                return ResourceManager.GetString("labelPolarization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port.
        /// </summary>
        public static string labelPort {
            get {
                return ResourceManager.GetString("labelPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preferred PLC.
        /// </summary>
        public static string labelPreferedPlc {
            get {
                return ResourceManager.GetString("labelPreferedPlc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product Range.
        /// </summary>
        public static string labelProductRange {
            get {
                return ResourceManager.GetString("labelProductRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Program.
        /// </summary>
        public static string labelProgramCrossRef {
            get {
                return ResourceManager.GetString("labelProgramCrossRef", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project Name:.
        /// </summary>
        public static string labelProjName {
            get {
                return ResourceManager.GetString("labelProjName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Protocol.
        /// </summary>
        public static string labelProtocol {
            get {
                return ResourceManager.GetString("labelProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace With.
        /// </summary>
        public static string labelReplaceCrossRef {
            get {
                return ResourceManager.GetString("labelReplaceCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace Options.
        /// </summary>
        public static string labelReplaceOptionsCrossRef {
            get {
                return ResourceManager.GetString("labelReplaceOptionsCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required Fields.
        /// </summary>
        public static string labelRequiredFields {
            get {
                return ResourceManager.GetString("labelRequiredFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Response Time-Out.
        /// </summary>
        public static string labelResponseTime {
            get {
                return ResourceManager.GetString("labelResponseTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Results.
        /// </summary>
        public static string labelResultsCrossRef {
            get {
                return ResourceManager.GetString("labelResultsCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run/Stop Input.
        /// </summary>
        public static string labelRunStop {
            get {
                return ResourceManager.GetString("labelRunStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search Options.
        /// </summary>
        public static string labelSearchOptionsCrossRef {
            get {
                return ResourceManager.GetString("labelSearchOptionsCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second ending character.
        /// </summary>
        public static string labelSecondEndCharacter {
            get {
                return ResourceManager.GetString("labelSecondEndCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected.
        /// </summary>
        public static string labelSelected {
            get {
                return ResourceManager.GetString("labelSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send After Frame Received.
        /// </summary>
        public static string labelSendFrameCharacter {
            get {
                return ResourceManager.GetString("labelSendFrameCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Separator.
        /// </summary>
        public static string labelSeparatorCsv {
            get {
                return ResourceManager.GetString("labelSeparatorCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string labelSettings {
            get {
                return ResourceManager.GetString("labelSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show Symbols.
        /// </summary>
        public static string labelShowSymbolsCrossRef {
            get {
                return ResourceManager.GetString("labelShowSymbolsCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slave ID.
        /// </summary>
        public static string labelSlaveId {
            get {
                return ResourceManager.GetString("labelSlaveId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Character.
        /// </summary>
        public static string labelStartCharacter {
            get {
                return ResourceManager.GetString("labelStartCharacter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        public static string labelState {
            get {
                return ResourceManager.GetString("labelState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop Bits.
        /// </summary>
        public static string labelStopBits {
            get {
                return ResourceManager.GetString("labelStopBits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Street.
        /// </summary>
        public static string labelStreet {
            get {
                return ResourceManager.GetString("labelStreet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Between Fixed Frames (ms).
        /// </summary>
        public static string labelTimeBetweenFrames {
            get {
                return ResourceManager.GetString("labelTimeBetweenFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus Time-Out (ms).
        /// </summary>
        public static string labelTimeout {
            get {
                return ResourceManager.GetString("labelTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission Mode.
        /// </summary>
        public static string labelTransmissionMode {
            get {
                return ResourceManager.GetString("labelTransmissionMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string labelType {
            get {
                return ResourceManager.GetString("labelType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Site.
        /// </summary>
        public static string labelWebSite {
            get {
                return ResourceManager.GetString("labelWebSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zip Code.
        /// </summary>
        public static string labelZipCode {
            get {
                return ResourceManager.GetString("labelZipCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FALSE.
        /// </summary>
        public static string LadderContactValueFalse {
            get {
                return ResourceManager.GetString("LadderContactValueFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TRUE.
        /// </summary>
        public static string LadderContactValueTrue {
            get {
                return ResourceManager.GetString("LadderContactValueTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Free POU....
        /// </summary>
        public static string ladderContextMenuAddFreePou {
            get {
                return ResourceManager.GetString("ladderContextMenuAddFreePou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add relevant items to "Watch Table".
        /// </summary>
        public static string ladderContextMenuAddObjectsToWatchList {
            get {
                return ResourceManager.GetString("ladderContextMenuAddObjectsToWatchList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add POU....
        /// </summary>
        public static string ladderContextMenuAddPou {
            get {
                return ResourceManager.GetString("ladderContextMenuAddPou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Network.
        /// </summary>
        public static string ladderContextMenuAddRung {
            get {
                return ResourceManager.GetString("ladderContextMenuAddRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string ladderContextMenuCopy {
            get {
                return ResourceManager.GetString("ladderContextMenuCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Network.
        /// </summary>
        public static string ladderContextMenuCopyRung {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy selected networks.
        /// </summary>
        public static string ladderContextMenuCopyRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyRungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl+C.
        /// </summary>
        public static string ladderContextMenuCopyShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyShortcutKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string ladderContextMenuCut {
            get {
                return ResourceManager.GetString("ladderContextMenuCut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl+X.
        /// </summary>
        public static string ladderContextMenuCutShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuCutShortcutKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected items.
        /// </summary>
        public static string ladderContextMenuDeleteItems {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string ladderContextMenuDeleteItemsShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteItemsShortcutKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Ladder Column.
        /// </summary>
        public static string ladderContextMenuDeleteLadderColumn {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteLadderColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Ladder Row.
        /// </summary>
        public static string ladderContextMenuDeleteLadderLine {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteLadderLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Network.
        /// </summary>
        public static string ladderContextMenuDeleteSelectedRung {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteSelectedRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected networks.
        /// </summary>
        public static string ladderContextMenuDeleteSelectedRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteSelectedRungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Ladder Column.
        /// </summary>
        public static string ladderContextMenuInsertLadderColumn {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertLadderColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Ladder Row.
        /// </summary>
        public static string ladderContextMenuInsertLadderLine {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertLadderLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insert Network.
        /// </summary>
        public static string ladderContextMenuInsertRung {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste.
        /// </summary>
        public static string ladderContextMenuPaste {
            get {
                return ResourceManager.GetString("ladderContextMenuPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Network.
        /// </summary>
        public static string ladderContextMenuPasteRung {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste selected networks.
        /// </summary>
        public static string ladderContextMenuPasteRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteRungs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ctrl+V.
        /// </summary>
        public static string ladderContextMenuPasteShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteShortcutKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string ladderContextMenuRenameRung {
            get {
                return ResourceManager.GetString("ladderContextMenuRenameRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selecting networks is not possible in limited online changes..
        /// </summary>
        public static string LadderInvalidOnlineChange_CannotChangeRungSelection {
            get {
                return ResourceManager.GetString("LadderInvalidOnlineChange_CannotChangeRungSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Comment Here.
        /// </summary>
        public static string ladderItemHintTextComment {
            get {
                return ResourceManager.GetString("ladderItemHintTextComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Comparison Expression Here.
        /// </summary>
        public static string ladderItemHintTextComparisonExpression {
            get {
                return ResourceManager.GetString("ladderItemHintTextComparisonExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Descriptor Here.
        /// </summary>
        public static string ladderItemHintTextDescriptor {
            get {
                return ResourceManager.GetString("ladderItemHintTextDescriptor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Label or Sub-Routine Here.
        /// </summary>
        public static string ladderItemHintTextLabelOrSubroutine {
            get {
                return ResourceManager.GetString("ladderItemHintTextLabelOrSubroutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Operation Expression Here.
        /// </summary>
        public static string ladderItemHintTextOperationExpression {
            get {
                return ResourceManager.GetString("ladderItemHintTextOperationExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Symbol Here.
        /// </summary>
        public static string ladderItemHintTextSymbol {
            get {
                return ResourceManager.GetString("ladderItemHintTextSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LD.
        /// </summary>
        public static string LadderLanguage {
            get {
                return ResourceManager.GetString("LadderLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 24 V (A).
        /// </summary>
        public static string lbl24VHeader {
            get {
                return ResourceManager.GetString("lbl24VHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5 V (A).
        /// </summary>
        public static string lbl5VHeader {
            get {
                return ResourceManager.GetString("lbl5VHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On Abort Trigger.
        /// </summary>
        public static string lblAbortTriggerPto {
            get {
                return ResourceManager.GetString("lblAbortTriggerPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access Controller Application.
        /// </summary>
        public static string lblAccessApplication {
            get {
                return ResourceManager.GetString("lblAccessApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Action.
        /// </summary>
        public static string lblAction {
            get {
                return ResourceManager.GetString("lblAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active.
        /// </summary>
        public static string lblActive {
            get {
                return ResourceManager.GetString("lblActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        public static string lblAddress {
            get {
                return ResourceManager.GetString("lblAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adjustable.
        /// </summary>
        public static string lblAdjustable {
            get {
                return ResourceManager.GetString("lblAdjustable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm Output.
        /// </summary>
        public static string lblAlarmOutput {
            get {
                return ResourceManager.GetString("lblAlarmOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarms.
        /// </summary>
        public static string lblAlarms {
            get {
                return ResourceManager.GetString("lblAlarms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string lblAll {
            get {
                return ResourceManager.GetString("lblAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog Inputs.
        /// </summary>
        public static string lblAnalogInputs {
            get {
                return ResourceManager.GetString("lblAnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analog Outputs.
        /// </summary>
        public static string lblAnalogOutputs {
            get {
                return ResourceManager.GetString("lblAnalogOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application is protected.
        /// </summary>
        public static string lblApplicationProtected {
            get {
                return ResourceManager.GetString("lblApplicationProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Application Protection.
        /// </summary>
        public static string lblApplicationProtectionChecked {
            get {
                return ResourceManager.GetString("lblApplicationProtectionChecked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This option allows you to restrict controller password protection to write access only, without affecting read access..
        /// </summary>
        public static string lblApplicationProtectionExplanation {
            get {
                return ResourceManager.GetString("lblApplicationProtectionExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string lblApply {
            get {
                return ResourceManager.GetString("lblApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The controller application is superior to that of your current application..
        /// </summary>
        public static string lblAppSuperiorToCatalog {
            get {
                return ResourceManager.GetString("lblAppSuperiorToCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At mode.
        /// </summary>
        public static string lblAtMode {
            get {
                return ResourceManager.GetString("lblAtMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At Trigger.
        /// </summary>
        public static string lblAtTrigger {
            get {
                return ResourceManager.GetString("lblAtTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accept.
        /// </summary>
        public static string lblAuthorize {
            get {
                return ResourceManager.GetString("lblAuthorize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto.
        /// </summary>
        public static string lblAuto {
            get {
                return ResourceManager.GetString("lblAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOTP Enabled.
        /// </summary>
        public static string lblAutoDiscoveryProtocolEnabled {
            get {
                return ResourceManager.GetString("lblAutoDiscoveryProtocolEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage automatically.
        /// </summary>
        public static string lblAutomaticManagement {
            get {
                return ResourceManager.GetString("lblAutomaticManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Autosave RAM on EEPROM (in prioritary mode).
        /// </summary>
        public static string lblAutosaveRAMOnEEPROM {
            get {
                return ResourceManager.GetString("lblAutosaveRAMOnEEPROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RAM Autosave to flash.
        /// </summary>
        public static string lblAutosaveRAMtoFlash {
            get {
                return ResourceManager.GetString("lblAutosaveRAMtoFlash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save/Restore Application....
        /// </summary>
        public static string lblBackup {
            get {
                return ResourceManager.GetString("lblBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to CSV....
        /// </summary>
        public static string lblBackupCsv {
            get {
                return ResourceManager.GetString("lblBackupCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bit.
        /// </summary>
        public static string lblBit {
            get {
                return ResourceManager.GetString("lblBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To remain protected, you must provide a controller password for the application. .
        /// </summary>
        public static string lblBlankPassword {
            get {
                return ResourceManager.GetString("lblBlankPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boot Mode.
        /// </summary>
        public static string lblBootMode {
            get {
                return ResourceManager.GetString("lblBootMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOTP.
        /// </summary>
        public static string lblBootpIpAllocation {
            get {
                return ResourceManager.GetString("lblBootpIpAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string lblCancel {
            get {
                return ResourceManager.GetString("lblCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot be modified.
        /// </summary>
        public static string lblCannotBeModified {
            get {
                return ResourceManager.GetString("lblCannotBeModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot be transferred.
        /// </summary>
        public static string lblCannotBeTransferred {
            get {
                return ResourceManager.GetString("lblCannotBeTransferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Observe controller application.
        /// </summary>
        public static string lblCanObserveApplication {
            get {
                return ResourceManager.GetString("lblCanObserveApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel Assistant.
        /// </summary>
        public static string lblChannelAssistant {
            get {
                return ResourceManager.GetString("lblChannelAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channels Assistant.
        /// </summary>
        public static string lblChannelsAssistant {
            get {
                return ResourceManager.GetString("lblChannelsAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compilation Errors.
        /// </summary>
        public static string lblCompilationErrors {
            get {
                return ResourceManager.GetString("lblCompilationErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configured parameters.
        /// </summary>
        public static string lblConfiguredParameters {
            get {
                return ResourceManager.GetString("lblConfiguredParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string lblConfirmation {
            get {
                return ResourceManager.GetString("lblConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Constantwords.
        /// </summary>
        public static string lblConstantwords {
            get {
                return ResourceManager.GetString("lblConstantwords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consumption.
        /// </summary>
        public static string lblConsumptionHeader {
            get {
                return ResourceManager.GetString("lblConsumptionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert.
        /// </summary>
        public static string lblConversion {
            get {
                return ResourceManager.GetString("lblConversion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert IL to Ladder.
        /// </summary>
        public static string lblConversionIlToLadder {
            get {
                return ResourceManager.GetString("lblConversionIlToLadder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert Ladder to IL.
        /// </summary>
        public static string lblConversionLadderToIl {
            get {
                return ResourceManager.GetString("lblConversionLadderToIl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamic corrector.
        /// </summary>
        public static string lblCorrectorDynamic {
            get {
                return ResourceManager.GetString("lblCorrectorDynamic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Corrector Type.
        /// </summary>
        public static string lblCorrectorType {
            get {
                return ResourceManager.GetString("lblCorrectorType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counters.
        /// </summary>
        public static string lblCounters {
            get {
                return ResourceManager.GetString("lblCounters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Access Cpu Unknown.
        /// </summary>
        public static string lblCpuUnknown {
            get {
                return ResourceManager.GetString("lblCpuUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller Image....
        /// </summary>
        public static string lblCreateControllerImage {
            get {
                return ResourceManager.GetString("lblCreateControllerImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Network.
        /// </summary>
        public static string lblCreateRung {
            get {
                return ResourceManager.GetString("lblCreateRung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current.
        /// </summary>
        public static string lblCurrent {
            get {
                return ResourceManager.GetString("lblCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller of current project.
        /// </summary>
        public static string lblCurrentController {
            get {
                return ResourceManager.GetString("lblCurrentController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Controller Time.
        /// </summary>
        public static string lblCurrentControllertime {
            get {
                return ResourceManager.GetString("lblCurrentControllertime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current PC Time.
        /// </summary>
        public static string lblCurrentPctime {
            get {
                return ResourceManager.GetString("lblCurrentPctime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Project.
        /// </summary>
        public static string lblCurrentProject {
            get {
                return ResourceManager.GetString("lblCurrentProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CYCLING TIME.
        /// </summary>
        public static string lblCyclingTime {
            get {
                return ResourceManager.GetString("lblCyclingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory (Byte).
        /// </summary>
        public static string lblDatasizeConf {
            get {
                return ResourceManager.GetString("lblDatasizeConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string lblDate {
            get {
                return ResourceManager.GetString("lblDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assignment.
        /// </summary>
        public static string lblDedicatedInput {
            get {
                return ResourceManager.GetString("lblDedicatedInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capture.
        /// </summary>
        public static string lblDedicatedInputCatch {
            get {
                return ResourceManager.GetString("lblDedicatedInputCatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UpDown 1.
        /// </summary>
        public static string lblDedicatedInputCwCcw1 {
            get {
                return ResourceManager.GetString("lblDedicatedInputCwCcw1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UpDown 2.
        /// </summary>
        public static string lblDedicatedInputCwCcw2 {
            get {
                return ResourceManager.GetString("lblDedicatedInputCwCcw2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string lblDedicatedInputNormal {
            get {
                return ResourceManager.GetString("lblDedicatedInputNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset.
        /// </summary>
        public static string lblDedicatedInputPreset {
            get {
                return ResourceManager.GetString("lblDedicatedInputPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        public static string lblDedicatedInputPulse {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase A.
        /// </summary>
        public static string lblDedicatedInputPulsePhaseA {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulsePhaseA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase B.
        /// </summary>
        public static string lblDedicatedInputPulsePhaseB {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulsePhaseB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freq. Meas..
        /// </summary>
        public static string lblDedicatedInputUpDown {
            get {
                return ResourceManager.GetString("lblDedicatedInputUpDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string lblDedicatedOutputNormal {
            get {
                return ResourceManager.GetString("lblDedicatedOutputNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        public static string lblDedicatedOutputPulse {
            get {
                return ResourceManager.GetString("lblDedicatedOutputPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Gateway.
        /// </summary>
        public static string lblDefaultGateway {
            get {
                return ResourceManager.GetString("lblDefaultGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derivative Coefficient.
        /// </summary>
        public static string lblDerivativeCoefficient {
            get {
                return ResourceManager.GetString("lblDerivativeCoefficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination.
        /// </summary>
        public static string lblDestinationFile {
            get {
                return ResourceManager.GetString("lblDestinationFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DHCP.
        /// </summary>
        public static string lblDhcpIpAllocation {
            get {
                return ResourceManager.GetString("lblDhcpIpAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read different application.
        /// </summary>
        public static string lblDifferentApplication {
            get {
                return ResourceManager.GetString("lblDifferentApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Inputs.
        /// </summary>
        public static string lblDigitalInputIoScannerTree {
            get {
                return ResourceManager.GetString("lblDigitalInputIoScannerTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Inputs.
        /// </summary>
        public static string lblDigitalInputs {
            get {
                return ResourceManager.GetString("lblDigitalInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Outputs.
        /// </summary>
        public static string lblDigitalOutputIoScannerTree {
            get {
                return ResourceManager.GetString("lblDigitalOutputIoScannerTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Outputs.
        /// </summary>
        public static string lblDigitalOutputs {
            get {
                return ResourceManager.GetString("lblDigitalOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logic.
        /// </summary>
        public static string lblDiscreteInputLogic {
            get {
                return ResourceManager.GetString("lblDiscreteInputLogic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string lblDiscreteInputNumber {
            get {
                return ResourceManager.GetString("lblDiscreteInputNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage.
        /// </summary>
        public static string lblDiscreteInputVoltage {
            get {
                return ResourceManager.GetString("lblDiscreteInputVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string lblDiscreteIoNumber {
            get {
                return ResourceManager.GetString("lblDiscreteIoNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number.
        /// </summary>
        public static string lblDiscreteOutputNumber {
            get {
                return ResourceManager.GetString("lblDiscreteOutputNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Index.
        /// </summary>
        public static string lblDisplayPageIndex {
            get {
                return ResourceManager.GetString("lblDisplayPageIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DWord.
        /// </summary>
        public static string lblDoubleWord {
            get {
                return ResourceManager.GetString("lblDoubleWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download (only).
        /// </summary>
        public static string lblDownloadOnly {
            get {
                return ResourceManager.GetString("lblDownloadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drum Assistant.
        /// </summary>
        public static string lblDrumAssistant {
            get {
                return ResourceManager.GetString("lblDrumAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drum Registers.
        /// </summary>
        public static string lblDrumRegisters {
            get {
                return ResourceManager.GetString("lblDrumRegisters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string lblEnabled {
            get {
                return ResourceManager.GetString("lblEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encrypt Back-up.
        /// </summary>
        public static string lblEncryptBackUp {
            get {
                return ResourceManager.GetString("lblEncryptBackUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller Password.
        /// </summary>
        public static string lblEnterProjectPasswordTitle {
            get {
                return ResourceManager.GetString("lblEnterProjectPasswordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase on Controller.
        /// </summary>
        public static string lblEraseOnController {
            get {
                return ResourceManager.GetString("lblEraseOnController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet/IP Adapter Enabled.
        /// </summary>
        public static string lblEthernetIpAdapterEnabled {
            get {
                return ResourceManager.GetString("lblEthernetIpAdapterEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Name.
        /// </summary>
        public static string lblEvent {
            get {
                return ResourceManager.GetString("lblEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executable RAM.
        /// </summary>
        public static string lblExecutableRAM {
            get {
                return ResourceManager.GetString("lblExecutableRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export All....
        /// </summary>
        public static string lblExport {
            get {
                return ResourceManager.GetString("lblExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export All to CSV....
        /// </summary>
        public static string lblExportCsv {
            get {
                return ResourceManager.GetString("lblExportCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fallback.
        /// </summary>
        public static string lblFallbackHeader {
            get {
                return ResourceManager.GetString("lblFallbackHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintain.
        /// </summary>
        public static string lblFallbackMaintain {
            get {
                return ResourceManager.GetString("lblFallbackMaintain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rapid Counters.
        /// </summary>
        public static string lblFastCounters {
            get {
                return ResourceManager.GetString("lblFastCounters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FAST,.
        /// </summary>
        public static string lblFastSubroutine {
            get {
                return ResourceManager.GetString("lblFastSubroutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fast Task.
        /// </summary>
        public static string lblFastTaskPeriod {
            get {
                return ResourceManager.GetString("lblFastTaskPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string lblFilter {
            get {
                return ResourceManager.GetString("lblFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External Namespace - First bit.
        /// </summary>
        public static string lblFirstMemoryBit {
            get {
                return ResourceManager.GetString("lblFirstMemoryBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External Namespace - First handled word.
        /// </summary>
        public static string lblFirstMemoryWord {
            get {
                return ResourceManager.GetString("lblFirstMemoryWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First Position.
        /// </summary>
        public static string lblFirstPosition {
            get {
                return ResourceManager.GetString("lblFirstPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StaticIP.
        /// </summary>
        public static string lblFixedIpAllocation {
            get {
                return ResourceManager.GetString("lblFixedIpAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forced I/O.
        /// </summary>
        public static string lblForcedIO {
            get {
                return ResourceManager.GetString("lblForcedIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free Wheeling.
        /// </summary>
        public static string lblFreeWheeling {
            get {
                return ResourceManager.GetString("lblFreeWheeling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string lblFrequency {
            get {
                return ResourceManager.GetString("lblFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string lblFromPc {
            get {
                return ResourceManager.GetString("lblFromPc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SD Card.
        /// </summary>
        public static string lblFromSdCard {
            get {
                return ResourceManager.GetString("lblFromSdCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From Step.
        /// </summary>
        public static string lblFromStep {
            get {
                return ResourceManager.GetString("lblFromStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functional Description.
        /// </summary>
        public static string lblfunctionalDesc {
            get {
                return ResourceManager.GetString("lblfunctionalDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functional Level.
        /// </summary>
        public static string lblFunctionalLevel {
            get {
                return ResourceManager.GetString("lblFunctionalLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway Address.
        /// </summary>
        public static string lblGatewayAddress {
            get {
                return ResourceManager.GetString("lblGatewayAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GRAFCET Steps.
        /// </summary>
        public static string lblGrafcetSteps {
            get {
                return ResourceManager.GetString("lblGrafcetSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater or equal than S0.
        /// </summary>
        public static string lblGreaterOrEqualThanS0 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater Or Equal than S0 and Lower than S1.
        /// </summary>
        public static string lblGreaterOrEqualThanS0LowerThanS1 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS0LowerThanS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater or equal than S1.
        /// </summary>
        public static string lblGreaterOrEqualThanS1 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Halt.
        /// </summary>
        public static string lblHaltPto {
            get {
                return ResourceManager.GetString("lblHaltPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller Configuration.
        /// </summary>
        public static string lblHardwareConf {
            get {
                return ResourceManager.GetString("lblHardwareConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration compatible with CPU volatile requirements..
        /// </summary>
        public static string lblHardwareConfCompatible {
            get {
                return ResourceManager.GetString("lblHardwareConfCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The page name must not be empty, must not be the name of another page and must hold only characters the display can show..
        /// </summary>
        public static string DisplayPageNameRefused {
            get {
                return ResourceManager.GetString("DisplayPageNameRefused", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file is not a display page that can be imported: {0}.
        /// </summary>
        public static string DisplayPageFileNotRead {
            get {
                return ResourceManager.GetString("DisplayPageFileNotRead", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The display page could not be written to the file: {0}.
        /// </summary>
        public static string DisplayPageFileNotWritten {
            get {
                return ResourceManager.GetString("DisplayPageFileNotWritten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file is not a translations file that can be imported: {0}.
        /// </summary>
        public static string DisplayTranslationsFileNotRead {
            get {
                return ResourceManager.GetString("DisplayTranslationsFileNotRead", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string DisplayToolSave {
            get {
                return ResourceManager.GetString("DisplayToolSave", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pointer.
        /// </summary>
        public static string DisplayToolPointer {
            get {
                return ResourceManager.GetString("DisplayToolPointer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string DisplayToolDelete {
            get {
                return ResourceManager.GetString("DisplayToolDelete", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Horizontal line.
        /// </summary>
        public static string DisplayToolHorizontalLine {
            get {
                return ResourceManager.GetString("DisplayToolHorizontalLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vertical line.
        /// </summary>
        public static string DisplayToolVerticalLine {
            get {
                return ResourceManager.GetString("DisplayToolVerticalLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rectangle.
        /// </summary>
        public static string DisplayToolRectangle {
            get {
                return ResourceManager.GetString("DisplayToolRectangle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Text.
        /// </summary>
        public static string DisplayToolText {
            get {
                return ResourceManager.GetString("DisplayToolText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to I/O.
        /// </summary>
        public static string DisplayToolIO {
            get {
                return ResourceManager.GetString("DisplayToolIO", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Memory.
        /// </summary>
        public static string DisplayToolMemory {
            get {
                return ResourceManager.GetString("DisplayToolMemory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Content.
        /// </summary>
        public static string DisplayToolContent {
            get {
                return ResourceManager.GetString("DisplayToolContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VU meter.
        /// </summary>
        public static string DisplayToolVuMeter {
            get {
                return ResourceManager.GetString("DisplayToolVuMeter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bar graph.
        /// </summary>
        public static string DisplayToolBarGraph {
            get {
                return ResourceManager.GetString("DisplayToolBarGraph", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Scroll panel.
        /// </summary>
        public static string DisplayToolScroll {
            get {
                return ResourceManager.GetString("DisplayToolScroll", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Convert to page.
        /// </summary>
        public static string DisplayToolConvert {
            get {
                return ResourceManager.GetString("DisplayToolConvert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        public static string DisplayPageTitle {
            get {
                return ResourceManager.GetString("DisplayPageTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string DisplayPageHelp {
            get {
                return ResourceManager.GetString("DisplayPageHelp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Password protected.
        /// </summary>
        public static string DisplayPagePasswordProtected {
            get {
                return ResourceManager.GetString("DisplayPagePasswordProtected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Edit the event....
        /// </summary>
        public static string DisplayEditEvent {
            get {
                return ResourceManager.GetString("DisplayEditEvent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Home page.
        /// </summary>
        public static string DisplayHomePage {
            get {
                return ResourceManager.GetString("DisplayHomePage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date format.
        /// </summary>
        public static string DisplayDateFormat {
            get {
                return ResourceManager.GetString("DisplayDateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Time format.
        /// </summary>
        public static string DisplayTimeFormat {
            get {
                return ResourceManager.GetString("DisplayTimeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setup application protected.
        /// </summary>
        public static string DisplaySetupAppProtected {
            get {
                return ResourceManager.GetString("DisplaySetupAppProtected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Destination.
        /// </summary>
        public static string DisplayDestination {
            get {
                return ResourceManager.GetString("DisplayDestination", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variable.
        /// </summary>
        public static string DisplayVariable {
            get {
                return ResourceManager.GetString("DisplayVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step.
        /// </summary>
        public static string DisplayStep {
            get {
                return ResourceManager.GetString("DisplayStep", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string DisplayAddItem {
            get {
                return ResourceManager.GetString("DisplayAddItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Insert.
        /// </summary>
        public static string DisplayInsertItem {
            get {
                return ResourceManager.GetString("DisplayInsertItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string DisplayRemoveItem {
            get {
                return ResourceManager.GetString("DisplayRemoveItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DisplayActionNone {
            get {
                return ResourceManager.GetString("DisplayActionNone", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Navigation.
        /// </summary>
        public static string DisplayActionNavigation {
            get {
                return ResourceManager.GetString("DisplayActionNavigation", resourceCulture);
            }
        }
    }
}
