namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    public partial class LocalizationResources {
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} - General properties.
        /// </summary>
        public static string headerDisplayGeneralProperties {
            get {
                return ResourceManager.GetString("headerDisplayGeneralProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à List of Items.
        /// </summary>
        public static string headerDisplayItemsProperties {
            get {
                return ResourceManager.GetString("headerDisplayItemsProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {0} - Page properties.
        /// </summary>
        public static string headerDisplayPageProperties {
            get {
                return ResourceManager.GetString("headerDisplayPageProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dissociate symbol.
        /// </summary>
        public static string headerDissociateSymbol {
            get {
                return ResourceManager.GetString("headerDissociateSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Distance [mm].
        /// </summary>
        public static string headerDistance {
            get {
                return ResourceManager.GetString("headerDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Done.
        /// </summary>
        public static string headerDone {
            get {
                return ResourceManager.GetString("headerDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Double word.
        /// </summary>
        public static string headerDoubleWord {
            get {
                return ResourceManager.GetString("headerDoubleWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Duty cycle.
        /// </summary>
        public static string headerDutyCycle {
            get {
                return ResourceManager.GetString("headerDutyCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End day.
        /// </summary>
        public static string headerEndDay {
            get {
                return ResourceManager.GetString("headerEndDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End month.
        /// </summary>
        public static string headerEndMonth {
            get {
                return ResourceManager.GetString("headerEndMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End time.
        /// </summary>
        public static string headerEndTime {
            get {
                return ResourceManager.GetString("headerEndTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Equipment used.
        /// </summary>
        public static string headerEquUsed {
            get {
                return ResourceManager.GetString("headerEquUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Errors.
        /// </summary>
        public static string headerErrors {
            get {
                return ResourceManager.GetString("headerErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error screen.
        /// </summary>
        public static string headerErrorScreen {
            get {
                return ResourceManager.GetString("headerErrorScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ethernet information.
        /// </summary>
        public static string headerEthernetInformation {
            get {
                return ResourceManager.GetString("headerEthernetInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Event.
        /// </summary>
        public static string headerEvent {
            get {
                return ResourceManager.GetString("headerEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export symbols....
        /// </summary>
        public static string headerExportSymbols {
            get {
                return ResourceManager.GetString("headerExportSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fall back to.
        /// </summary>
        public static string headerFallBackValue {
            get {
                return ResourceManager.GetString("headerFallBackValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Buffer to receive in words.
        /// </summary>
        public static string headerFBComBufferToRecv {
            get {
                return ResourceManager.GetString("headerFBComBufferToRecv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Buffer to send in words.
        /// </summary>
        public static string headerFBComBufferToSend {
            get {
                return ResourceManager.GetString("headerFBComBufferToSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à First address.
        /// </summary>
        public static string headerFBComFirstObj {
            get {
                return ResourceManager.GetString("headerFBComFirstObj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à First read address.
        /// </summary>
        public static string headerFBComFirstReadObj {
            get {
                return ResourceManager.GetString("headerFBComFirstReadObj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à First write address.
        /// </summary>
        public static string headerFBComFirstWriteObj {
            get {
                return ResourceManager.GetString("headerFBComFirstWriteObj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ID.
        /// </summary>
        public static string headerFBComId {
            get {
                return ResourceManager.GetString("headerFBComId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Index.
        /// </summary>
        public static string headerFBComIndex_Data {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Input data index.
        /// </summary>
        public static string headerFBComIndex_Data_IN {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output data index.
        /// </summary>
        public static string headerFBComIndex_Data_OUT {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Communication parameters.
        /// </summary>
        public static string headerFBComLink {
            get {
                return ResourceManager.GetString("headerFBComLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Object type.
        /// </summary>
        public static string headerFBComObjType {
            get {
                return ResourceManager.GetString("headerFBComObjType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quantity.
        /// </summary>
        public static string headerFBComQuantity {
            get {
                return ResourceManager.GetString("headerFBComQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quantity to send.
        /// </summary>
        public static string headerFBComQuantityToSend {
            get {
                return ResourceManager.GetString("headerFBComQuantityToSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quantity to read.
        /// </summary>
        public static string headerFBComReadQuantity {
            get {
                return ResourceManager.GetString("headerFBComReadQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Receive buffer size in words.
        /// </summary>
        public static string headerFBComSizeRecvBuffer {
            get {
                return ResourceManager.GetString("headerFBComSizeRecvBuffer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exchange timeout.
        /// </summary>
        public static string headerFBComTimeout {
            get {
                return ResourceManager.GetString("headerFBComTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quantity to write.
        /// </summary>
        public static string headerFBComWriteQuantity {
            get {
                return ResourceManager.GetString("headerFBComWriteQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter.
        /// </summary>
        public static string headerFilter {
            get {
                return ResourceManager.GetString("headerFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filtering.
        /// </summary>
        public static string headerFiltering {
            get {
                return ResourceManager.GetString("headerFiltering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter level.
        /// </summary>
        public static string headerFilterLevel {
            get {
                return ResourceManager.GetString("headerFilterLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter units.
        /// </summary>
        public static string headerFilterUnits {
            get {
                return ResourceManager.GetString("headerFilterUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Firmware update.
        /// </summary>
        public static string headerFirmwareUpdate {
            get {
                return ResourceManager.GetString("headerFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Floating point.
        /// </summary>
        public static string headerFloat {
            get {
                return ResourceManager.GetString("headerFloat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Frame Structure.
        /// </summary>
        public static string headerFrameStructure {
            get {
                return ResourceManager.GetString("headerFrameStructure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Freq (bottom / top) [Hz].
        /// </summary>
        public static string headerFreq {
            get {
                return ResourceManager.GetString("headerFreq", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signal frequency [Hz].
        /// </summary>
        public static string headerFreqGenConfigurationSignalFrequency {
            get {
                return ResourceManager.GetString("headerFreqGenConfigurationSignalFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Friday.
        /// </summary>
        public static string headerFriday {
            get {
                return ResourceManager.GetString("headerFriday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hexadecimal.
        /// </summary>
        public static string headerHexadecimal {
            get {
                return ResourceManager.GetString("headerHexadecimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import symbols....
        /// </summary>
        public static string headerImportSymbols {
            get {
                return ResourceManager.GetString("headerImportSymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Index.
        /// </summary>
        public static string headerIndex {
            get {
                return ResourceManager.GetString("headerIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Informations.
        /// </summary>
        public static string headerInformations {
            get {
                return ResourceManager.GetString("headerInformations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Initialization value.
        /// </summary>
        public static string headerInitializationValue {
            get {
                return ResourceManager.GetString("headerInitializationValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Init requests#.
        /// </summary>
        public static string headerInitRequests {
            get {
                return ResourceManager.GetString("headerInitRequests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inputs.
        /// </summary>
        public static string headerInputs {
            get {
                return ResourceManager.GetString("headerInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inputs.
        /// </summary>
        public static string headerInputsConfigurationHsc {
            get {
                return ResourceManager.GetString("headerInputsConfigurationHsc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O configuration.
        /// </summary>
        public static string headerIoConfiguration {
            get {
                return ResourceManager.GetString("headerIoConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O diagnosis.
        /// </summary>
        public static string headerIoDiagnosis {
            get {
                return ResourceManager.GetString("headerIoDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Is retentive.
        /// </summary>
        public static string headerIsRetentive {
            get {
                return ResourceManager.GetString("headerIsRetentive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jerk Ratio [%].
        /// </summary>
        public static string headerJerkRatio {
            get {
                return ResourceManager.GetString("headerJerkRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lock.
        /// </summary>
        public static string headerLatch {
            get {
                return ResourceManager.GetString("headerLatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Length.
        /// </summary>
        public static string headerLength {
            get {
                return ResourceManager.GetString("headerLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Line import report.
        /// </summary>
        public static string headerLineImportReport {
            get {
                return ResourceManager.GetString("headerLineImportReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Location cross-reference.
        /// </summary>
        public static string headerLocationCrossRef {
            get {
                return ResourceManager.GetString("headerLocationCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lost connection.
        /// </summary>
        public static string headerLostConnection {
            get {
                return ResourceManager.GetString("headerLostConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maintain value.
        /// </summary>
        public static string headerMaintainValue {
            get {
                return ResourceManager.GetString("headerMaintainValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Max.
        /// </summary>
        public static string headerMax {
            get {
                return ResourceManager.GetString("headerMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Double word.
        /// </summary>
        public static string headerMemoryDoubleWord {
            get {
                return ResourceManager.GetString("headerMemoryDoubleWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Floating point.
        /// </summary>
        public static string headerMemoryFloat {
            get {
                return ResourceManager.GetString("headerMemoryFloat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory management.
        /// </summary>
        public static string headerMemoryManagement {
            get {
                return ResourceManager.GetString("headerMemoryManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Word.
        /// </summary>
        public static string headerMemoryWord {
            get {
                return ResourceManager.GetString("headerMemoryWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Check PLC.
        /// </summary>
        public static string headerMenuCheckPlc {
            get {
                return ResourceManager.GetString("headerMenuCheckPlc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Memory management.
        /// </summary>
        public static string headerMenuMemoryManagement {
            get {
                return ResourceManager.GetString("headerMenuMemoryManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time.
        /// </summary>
        public static string headerMenuRtcTime {
            get {
                return ResourceManager.GetString("headerMenuRtcTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Message import report.
        /// </summary>
        public static string headerMessageImportReport {
            get {
                return ResourceManager.GetString("headerMessageImportReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Min.
        /// </summary>
        public static string headerMin {
            get {
                return ResourceManager.GetString("headerMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modem configuration.
        /// </summary>
        public static string headerModemConfiguration {
            get {
                return ResourceManager.GetString("headerModemConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Monday.
        /// </summary>
        public static string headerMonday {
            get {
                return ResourceManager.GetString("headerMonday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string headerName {
            get {
                return ResourceManager.GetString("headerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Network object fall back to.
        /// </summary>
        public static string headerNetworkObjectFallBack {
            get {
                return ResourceManager.GetString("headerNetworkObjectFallBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Next Step.
        /// </summary>
        public static string headerNextStep {
            get {
                return ResourceManager.GetString("headerNextStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Object cross-reference.
        /// </summary>
        public static string headerObjectCrossRef {
            get {
                return ResourceManager.GetString("headerObjectCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offset.
        /// </summary>
        public static string headerOffset {
            get {
                return ResourceManager.GetString("headerOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Output %s.
        /// </summary>
        public static string headerOutputBit {
            get {
                return ResourceManager.GetString("headerOutputBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Outputs.
        /// </summary>
        public static string headerOutputs {
            get {
                return ResourceManager.GetString("headerOutputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Overflow.
        /// </summary>
        public static string headerOverflow {
            get {
                return ResourceManager.GetString("headerOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à PID.
        /// </summary>
        public static string headerPid {
            get {
                return ResourceManager.GetString("headerPid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pto3 Behavior.
        /// </summary>
        public static string headerPlsConfigurationBehavior {
            get {
                return ResourceManager.GetString("headerPlsConfigurationBehavior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Signal period [µs].
        /// </summary>
        public static string headerPlsPwmConfigurationSignalPeriod {
            get {
                return ResourceManager.GetString("headerPlsPwmConfigurationSignalPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pos (bottom / top) [mm].
        /// </summary>
        public static string headerPos {
            get {
                return ResourceManager.GetString("headerPos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Post-conf. information.
        /// </summary>
        public static string headerPostConfInformationEth {
            get {
                return ResourceManager.GetString("headerPostConfInformationEth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Post-conf. information.
        /// </summary>
        public static string headerPostConfInformationSL1 {
            get {
                return ResourceManager.GetString("headerPostConfInformationSL1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Post-conf. information.
        /// </summary>
        public static string headerPostConfInformationSL2 {
            get {
                return ResourceManager.GetString("headerPostConfInformationSL2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pre-configuration.
        /// </summary>
        public static string headerPreConfigurationHsc {
            get {
                return ResourceManager.GetString("headerPreConfigurationHsc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Preset.
        /// </summary>
        public static string headerPreset {
            get {
                return ResourceManager.GetString("headerPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Priority.
        /// </summary>
        public static string headerPriority {
            get {
                return ResourceManager.GetString("headerPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project file.
        /// </summary>
        public static string headerProjectFile {
            get {
                return ResourceManager.GetString("headerProjectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application protection.
        /// </summary>
        public static string headerPropertiesTreeApplicationProtection {
            get {
                return ResourceManager.GetString("headerPropertiesTreeApplicationProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Company.
        /// </summary>
        public static string headerPropertiesTreeCompany {
            get {
                return ResourceManager.GetString("headerPropertiesTreeCompany", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Front page.
        /// </summary>
        public static string headerPropertiesTreeFrontPage {
            get {
                return ResourceManager.GetString("headerPropertiesTreeFrontPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Main.
        /// </summary>
        public static string headerPropertiesTreeMain {
            get {
                return ResourceManager.GetString("headerPropertiesTreeMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project information.
        /// </summary>
        public static string headerPropertiesTreeProjectInformation {
            get {
                return ResourceManager.GetString("headerPropertiesTreeProjectInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project protection.
        /// </summary>
        public static string headerPropertiesTreeProjectProtection {
            get {
                return ResourceManager.GetString("headerPropertiesTreeProjectProtection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General.
        /// </summary>
        public static string headerPtoConfigurationGeneral {
            get {
                return ResourceManager.GetString("headerPtoConfigurationGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Homing.
        /// </summary>
        public static string headerPtoConfigurationHoming {
            get {
                return ResourceManager.GetString("headerPtoConfigurationHoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mechanics.
        /// </summary>
        public static string headerPtoConfigurationMechanics {
            get {
                return ResourceManager.GetString("headerPtoConfigurationMechanics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Motion.
        /// </summary>
        public static string headerPtoConfigurationMotion {
            get {
                return ResourceManager.GetString("headerPtoConfigurationMotion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Position Limits.
        /// </summary>
        public static string headerPtoConfigurationPositionLimits {
            get {
                return ResourceManager.GetString("headerPtoConfigurationPositionLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Probe.
        /// </summary>
        public static string headerPtoConfigurationProbe {
            get {
                return ResourceManager.GetString("headerPtoConfigurationProbe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wire type.
        /// </summary>
        public static string headerPtoType {
            get {
                return ResourceManager.GetString("headerPtoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pulse number.
        /// </summary>
        public static string headerPulseNumber {
            get {
                return ResourceManager.GetString("headerPulseNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pulse time base [µs].
        /// </summary>
        public static string headerPulseTimeBase {
            get {
                return ResourceManager.GetString("headerPulseTimeBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à R.
        /// </summary>
        public static string headerR {
            get {
                return ResourceManager.GetString("headerR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reactivation.
        /// </summary>
        public static string headerReactivation {
            get {
                return ResourceManager.GetString("headerReactivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Read register.
        /// </summary>
        public static string headerReadRegister {
            get {
                return ResourceManager.GetString("headerReadRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reflex 0.
        /// </summary>
        public static string headerReflex0 {
            get {
                return ResourceManager.GetString("headerReflex0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reflex 1.
        /// </summary>
        public static string headerReflex1 {
            get {
                return ResourceManager.GetString("headerReflex1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reflex Outputs.
        /// </summary>
        public static string headerReflexOutputsConfigurationHsc {
            get {
                return ResourceManager.GetString("headerReflexOutputsConfigurationHsc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Request ID.
        /// </summary>
        public static string headerRequestId {
            get {
                return ResourceManager.GetString("headerRequestId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date et heure.
        /// </summary>
        public static string HeaderRtcTimeManagement {
            get {
                return ResourceManager.GetString("HeaderRtcTimeManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Run/Stop.
        /// </summary>
        public static string headerRunStop {
            get {
                return ResourceManager.GetString("headerRunStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à S0.
        /// </summary>
        public static string headerS0 {
            get {
                return ResourceManager.GetString("headerS0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à S1.
        /// </summary>
        public static string headerS1 {
            get {
                return ResourceManager.GetString("headerS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sampling.
        /// </summary>
        public static string headerSampling {
            get {
                return ResourceManager.GetString("headerSampling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saturday.
        /// </summary>
        public static string headerSaturday {
            get {
                return ResourceManager.GetString("headerSaturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Scan time.
        /// </summary>
        public static string headerScanTime {
            get {
                return ResourceManager.GetString("headerScanTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Scope.
        /// </summary>
        public static string headerScope {
            get {
                return ResourceManager.GetString("headerScope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Section cross-reference.
        /// </summary>
        public static string headerSectionCrossRef {
            get {
                return ResourceManager.GetString("headerSectionCrossRef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device settings.
        /// </summary>
        public static string headerSerialLineDeviceSettings {
            get {
                return ResourceManager.GetString("headerSerialLineDeviceSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Protocol settings.
        /// </summary>
        public static string headerSerialLineProtocolSettings {
            get {
                return ResourceManager.GetString("headerSerialLineProtocolSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Serial line settings.
        /// </summary>
        public static string headerSerialLineSettings {
            get {
                return ResourceManager.GetString("headerSerialLineSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activation.
        /// </summary>
        public static string headerSettingsActivation {
            get {
                return ResourceManager.GetString("headerSettingsActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Configuration.
        /// </summary>
        public static string headerSettingsConfiguration {
            get {
                return ResourceManager.GetString("headerSettingsConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General.
        /// </summary>
        public static string headerSettingsGeneral {
            get {
                return ResourceManager.GetString("headerSettingsGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Editors.
        /// </summary>
        public static string headerSettingsLadderEditor {
            get {
                return ResourceManager.GetString("headerSettingsLadderEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à System.
        /// </summary>
        public static string headerSettingsSystem {
            get {
                return ResourceManager.GetString("headerSettingsSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Severity level.
        /// </summary>
        public static string headerSeverityLevel {
            get {
                return ResourceManager.GetString("headerSeverityLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Slave address.
        /// </summary>
        public static string headerSlaveAddress {
            get {
                return ResourceManager.GetString("headerSlaveAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMS index.
        /// </summary>
        public static string headerSMSIndex {
            get {
                return ResourceManager.GetString("headerSMSIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMS mask phone.
        /// </summary>
        public static string headerSMSMaskPhone {
            get {
                return ResourceManager.GetString("headerSMSMaskPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMS variable array double.
        /// </summary>
        public static string headerSMSVAD {
            get {
                return ResourceManager.GetString("headerSMSVAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMS variable buffer double.
        /// </summary>
        public static string headerSMSVBD {
            get {
                return ResourceManager.GetString("headerSMSVBD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Software object.
        /// </summary>
        public static string headerSoftwareObject {
            get {
                return ResourceManager.GetString("headerSoftwareObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sr#.
        /// </summary>
        public static string headerSrNumber {
            get {
                return ResourceManager.GetString("headerSrNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start day.
        /// </summary>
        public static string headerStartDay {
            get {
                return ResourceManager.GetString("headerStartDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start month.
        /// </summary>
        public static string headerStartMonth {
            get {
                return ResourceManager.GetString("headerStartMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start time.
        /// </summary>
        public static string headerStartTime {
            get {
                return ResourceManager.GetString("headerStartTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Status.
        /// </summary>
        public static string headerStatus {
            get {
                return ResourceManager.GetString("headerStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Step number.
        /// </summary>
        public static string headerStepNumber {
            get {
                return ResourceManager.GetString("headerStepNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop condition.
        /// </summary>
        public static string headerStopCondition {
            get {
                return ResourceManager.GetString("headerStopCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sunday.
        /// </summary>
        public static string headerSunday {
            get {
                return ResourceManager.GetString("headerSunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Symbol.
        /// </summary>
        public static string headerSymbol {
            get {
                return ResourceManager.GetString("headerSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à T.
        /// </summary>
        public static string headerT {
            get {
                return ResourceManager.GetString("headerT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TH0.
        /// </summary>
        public static string headerTH0 {
            get {
                return ResourceManager.GetString("headerTH0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à TH1.
        /// </summary>
        public static string headerTH1 {
            get {
                return ResourceManager.GetString("headerTH1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Thursday.
        /// </summary>
        public static string headerThursday {
            get {
                return ResourceManager.GetString("headerThursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time base.
        /// </summary>
        public static string headerTimeBase {
            get {
                return ResourceManager.GetString("headerTimeBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Timeout.
        /// </summary>
        public static string headerTimeout {
            get {
                return ResourceManager.GetString("headerTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMSIndex.
        /// </summary>
        public static string headerTooltipSMSIndex {
            get {
                return ResourceManager.GetString("headerTooltipSMSIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMSMaskPhone.
        /// </summary>
        public static string headerTooltipSMSMaskPhone {
            get {
                return ResourceManager.GetString("headerTooltipSMSMaskPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMSVAD.
        /// </summary>
        public static string headerTooltipSMSVAD {
            get {
                return ResourceManager.GetString("headerTooltipSMSVAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à SMSVBD.
        /// </summary>
        public static string headerTooltipSMSVBD {
            get {
                return ResourceManager.GetString("headerTooltipSMSVBD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trace.
        /// </summary>
        public static string headerTrace {
            get {
                return ResourceManager.GetString("headerTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tuesday.
        /// </summary>
        public static string headerTuesday {
            get {
                return ResourceManager.GetString("headerTuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string headerType {
            get {
                return ResourceManager.GetString("headerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type import report.
        /// </summary>
        public static string headerTypeImportReport {
            get {
                return ResourceManager.GetString("headerTypeImportReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unit ID.
        /// </summary>
        public static string headerUnitId {
            get {
                return ResourceManager.GetString("headerUnitId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Units.
        /// </summary>
        public static string headerUnits {
            get {
                return ResourceManager.GetString("headerUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Used.
        /// </summary>
        public static string headerUsed {
            get {
                return ResourceManager.GetString("headerUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Used by.
        /// </summary>
        public static string headerUsedBy {
            get {
                return ResourceManager.GetString("headerUsedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Value.
        /// </summary>
        public static string headerValue {
            get {
                return ResourceManager.GetString("headerValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vel (bottom / top) [mm].
        /// </summary>
        public static string headerVel {
            get {
                return ResourceManager.GetString("headerVel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wednesday.
        /// </summary>
        public static string headerWednesday {
            get {
                return ResourceManager.GetString("headerWednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Write register.
        /// </summary>
        public static string headerWriteRegister {
            get {
                return ResourceManager.GetString("headerWriteRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à X.
        /// </summary>
        public static string headerX {
            get {
                return ResourceManager.GetString("headerX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Y.
        /// </summary>
        public static string headerY {
            get {
                return ResourceManager.GetString("headerY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Height.
        /// </summary>
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Help Text.
        /// </summary>
        public static string HelpText {
            get {
                return ResourceManager.GetString("HelpText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hexadecimal.
        /// </summary>
        public static string HexaDecimalValueHeader {
            get {
                return ResourceManager.GetString("HexaDecimalValueHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Units.
        /// </summary>
        public static string HexaDecimalValueHeaderTooltip {
            get {
                return ResourceManager.GetString("HexaDecimalValueHeaderTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hex.
        /// </summary>
        public static string HexFlag {
            get {
                return ResourceManager.GetString("HexFlag", resourceCulture);
            }
        }
        
        public static string HighSpeedCounter {
            get {
                return ResourceManager.GetString("HighSpeedCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sortie HSC.
        /// </summary>
        public static string HighSpeedCounterToolTip {
            get {
                return ResourceManager.GetString("HighSpeedCounterToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rung comment.
        /// </summary>
        public static string hintTextRungLabel {
            get {
                return ResourceManager.GetString("hintTextRungLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Home page.
        /// </summary>
        public static string HomePage {
            get {
                return ResourceManager.GetString("HomePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Home.
        /// </summary>
        public static string HomePageL5 {
            get {
                return ResourceManager.GetString("HomePageL5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fonction encore non disponible car Pto3 en cours d&apos;utilisation..
        /// </summary>
        public static string HscFrequencyMeterNotAvailableBecausePto3IsConfigured {
            get {
                return ResourceManager.GetString("HscFrequencyMeterNotAvailableBecausePto3IsConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display comments.
        /// </summary>
        public static string ilEditorDisplayCommentsTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayCommentsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Decimal.
        /// </summary>
        public static string ilEditorDisplayDecimal {
            get {
                return ResourceManager.GetString("ilEditorDisplayDecimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display decimal values.
        /// </summary>
        public static string ilEditorDisplayDecimalTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayDecimalTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hexadecimal.
        /// </summary>
        public static string ilEditorDisplayHexadecimal {
            get {
                return ResourceManager.GetString("ilEditorDisplayHexadecimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display hexadecimal values.
        /// </summary>
        public static string ilEditorDisplayHexadecimalTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayHexadecimalTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display symbols.
        /// </summary>
        public static string ilEditorDisplaySymbols {
            get {
                return ResourceManager.GetString("ilEditorDisplaySymbols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Display symbols or addresses.
        /// </summary>
        public static string ilEditorDisplaySymbolsTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplaySymbolsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Language.
        /// </summary>
        public static string IlLanguage {
            get {
                return ResourceManager.GetString("IlLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Copy [{0}] and [{1}] IL lines.
        /// </summary>
        public static string IlLinesCopyAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesCopyAdornerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cut IL lines : [{0}] to copy - [{1}] lines to remove.
        /// </summary>
        public static string IlLinesCutAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesCutAdornerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paste [{0}] IL lines.
        /// </summary>
        public static string IlLinesPasteAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesPasteAdornerMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Image.
        /// </summary>
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Image name.
        /// </summary>
        public static string ImageName {
            get {
                return ResourceManager.GetString("ImageName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select the option csv file.
        /// </summary>
        public static string importOptionsCsvHeader {
            get {
                return ResourceManager.GetString("importOptionsCsvHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Import Variable symbol list.
        /// </summary>
        public static string importSymbolListHeader {
            get {
                return ResourceManager.GetString("importSymbolListHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Increment.
        /// </summary>
        public static string Increment {
            get {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Input used by another device.
        /// </summary>
        public static string InputAlreadyUsed {
            get {
                return ResourceManager.GetString("InputAlreadyUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert IL line.
        /// </summary>
        public static string InsertIlLine {
            get {
                return ResourceManager.GetString("InsertIlLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add to watch window.
        /// </summary>
        public static string insertInWatchListButtonText {
            get {
                return ResourceManager.GetString("insertInWatchListButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add to watch window.
        /// </summary>
        public static string insertInWatchListButtonTooltip {
            get {
                return ResourceManager.GetString("insertInWatchListButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert step above.
        /// </summary>
        public static string InsertStepAboveContextMenu {
            get {
                return ResourceManager.GetString("InsertStepAboveContextMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Insert step below.
        /// </summary>
        public static string InsertStepBellowContextMenu {
            get {
                return ResourceManager.GetString("InsertStepBellowContextMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The value is not within the range.
        /// </summary>
        public static string integerRangeErrorMsg {
            get {
                return ResourceManager.GetString("integerRangeErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Invalid online modification.
        /// </summary>
        public static string InvalidOnlineModifTitle {
            get {
                return ResourceManager.GetString("InvalidOnlineModifTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.%%Bit.
        /// </summary>
        public static string IO_Bit {
            get {
                return ResourceManager.GetString("IO_Bit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à I/O Configuration.
        /// </summary>
        public static string IOBitVariable {
            get {
                return ResourceManager.GetString("IOBitVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO type.
        /// </summary>
        public static string IOType {
            get {
                return ResourceManager.GetString("IOType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.AI.%%I.
        /// </summary>
        public static string IOType_AO_IO_I {
            get {
                return ResourceManager.GetString("IOType_AO_IO_I", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.AI.%%IW.
        /// </summary>
        public static string IOType_AO_IO_IW {
            get {
                return ResourceManager.GetString("IOType_AO_IO_IW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.AI.%%IWS.
        /// </summary>
        public static string IOType_AO_IO_IWS {
            get {
                return ResourceManager.GetString("IOType_AO_IO_IWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.AO.%%Q.
        /// </summary>
        public static string IOType_AO_IO_Q {
            get {
                return ResourceManager.GetString("IOType_AO_IO_Q", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IO.AO.%%QW.
        /// </summary>
        public static string IOType_AO_IO_QW {
            get {
                return ResourceManager.GetString("IOType_AO_IO_QW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à = IO.AO.%%QWS.
        /// </summary>
        public static string IOType_AO_IO_QWS {
            get {
                return ResourceManager.GetString("IOType_AO_IO_QWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à IsHexa.
        /// </summary>
        public static string IsHexaPropertyName {
            get {
                return ResourceManager.GetString("IsHexaPropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Read protect.
        /// </summary>
        public static string IsPasswordProtected {
            get {
                return ResourceManager.GetString("IsPasswordProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Protected password.
        /// </summary>
        public static string IsProtectedPassword {
            get {
                return ResourceManager.GetString("IsProtectedPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Is Read only.
        /// </summary>
        public static string IsReadOnly {
            get {
                return ResourceManager.GetString("IsReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activate the trace into the communication.
        /// </summary>
        public static string IsTracingToolTip {
            get {
                return ResourceManager.GetString("IsTracingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Keep the configuration.<LineBreak/>
        ///                The configuration will be transformed if it is possible.
        /// </summary>
        public static string KeepConfigurationCheckboxMessage {
            get {
                return ResourceManager.GetString("KeepConfigurationCheckboxMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Keep  symbols attached to the configuration.<LineBreak/>
        ///                The configuration will be transformed if it is possible.
        /// </summary>
        public static string KeepSymbolAndCommentCheckboxMessage {
            get {
                return ResourceManager.GetString("KeepSymbolAndCommentCheckboxMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Kelvin NTC.
        /// </summary>
        public static string kelvinNTCAssistant {
            get {
                return ResourceManager.GetString("kelvinNTCAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Key.
        /// </summary>
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Label.
        /// </summary>
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Addressing.
        /// </summary>
        public static string labelAddressing {
            get {
                return ResourceManager.GetString("labelAddressing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All.
        /// </summary>
        public static string labelAll {
            get {
                return ResourceManager.GetString("labelAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Analog Module n°.
        /// </summary>
        public static string labelAnalogModule {
            get {
                return ResourceManager.GetString("labelAnalogModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à AT Command number.
        /// </summary>
        public static string labelAtCommand {
            get {
                return ResourceManager.GetString("labelAtCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Automatic frames.
        /// </summary>
        public static string labelAutomaticTimeBetweenFrames {
            get {
                return ResourceManager.GetString("labelAutomaticTimeBetweenFrames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Baud rate.
        /// </summary>
        public static string labelBaud {
            get {
                return ResourceManager.GetString("labelBaud", resourceCulture);
            }
        }
    }
}
