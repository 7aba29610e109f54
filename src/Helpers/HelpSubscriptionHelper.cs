/*
 * Resolves a clicked WPF element to a compiled help page and asks the main presenter to open it.
 * Controls carry a section id through an attached property, or a per-type handler registered with
 * RegisterType computes one. The id is looked up in a static map from section ids to help paths,
 * which every constructor call rebuilds. The click is swallowed. Its element is searched first
 * upward, then downward through the visual tree, and the mouse hook removes itself afterwards. An
 * id with no entry, or no element at all, yields an empty path, and that empty path is still
 * handed to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    /// <summary>
    /// Instances are per window: each one keeps the window it binds to and its own type-to-handler
    /// table, while the id-to-path table is static and shared. The public string constants are the
    /// ids that controls must carry. Matching is on the value, not the constant name, and is exact
    /// and case-sensitive because the map uses the default string comparer.
    /// </summary>
    public class HelpSubscriptionHelper
    {
        #region TM3 section

        public const string PropertiesSection = "Properties";

        public const string HardwareSection = "Hardware";

        public const string ProgramSection = "Program";

        /// <summary>
        /// Holds the same value as DisplayTabSection. A control tagged with either constant
        /// resolves to the single "Display" entry added in the Display region, and adding a second
        /// entry for this constant would throw on the duplicate key.
        /// </summary>
        public const string DisplaySection = "Display";

        /// <summary>
        /// Only the exact value matches, so this id, CommissioningConnect ("Connect") and
        /// ConnectSection ("SPConnect") are three separate keys with separate pages.
        /// </summary>
        public const string CommissioningSection = "Commissioning";

        #endregion TM3 section

        #region General UI

        /// <summary>
        /// General UI ids, each mapped to its own page in the start-page block of the map.
        /// </summary>
        public const string ToolbarSection = "Toolbar";

        public const string StatusBarSection = "StatusBar";

        #endregion General UI

        #region Start Page

        /// <summary>
        /// Start page ids all carry the "SP" prefix. This keeps them apart from ids with similar
        /// names elsewhere, for example ConnectSection here versus CommissioningConnect.
        /// </summary>
        public const string RegisterSmbSection = "SPRegister";

        public const string ProjectSection = "SPProjects";

        public const string LatestNewsSection = "SPLatestNews";

        public const string ConnectSection = "SPConnect";

        public const string TemplateSection = "SPTemplates";

        /// <summary>
        /// Has no entry in the map, so LaunchHelp passes an empty path for a control tagged with
        /// it. The same holds for AboutSection.
        /// </summary>
        public const string HelpSection = "SPHelp";
        
        public const string AboutSection = "SPAbout";

        #endregion

        #region Properties

        public const string FrontPageSection = "FrontPage";

        public const string ProjetProtectionSection = "ProjetProtection";

        public const string CompanySection = "Company";

        public const string ProjetInformationSection = "ProjetInformation";

        public const string ApplicationProtectionSection = "ApplicationProtection";

        #endregion

        #region System Settings

        public const string SystemSettingsSection = "SystemSettings";
        
        public const string GeneralSettingSection = "GeneralSetting";

        public const string LadderEditorSettingSection = "LadderEditorSetting";

        public const string ConfigurationSettingSection = "ConfigurationSetting";

        #endregion

        #region Hardware

        /// <summary>
        /// Hardware editor ids. Besides these constants, the map also accepts raw module references
        /// such as "TM221C16R" as keys, so a hardware control can carry its reference directly as
        /// its section id.
        /// </summary>
        public const string GraphicEditorSection = "GraphicEditor";

        // Modules
        public const string HardwareM221 = "HardwareM221";

        public const string HardwareTm2 = "HardwareTM2";

        public const string HardwareTm3 = "HardwareTM3";

        // Analog IO (Old but current fail safe solution for TM3)
        public const string HardwareAnalogInputSection = "HardwareAnalogInput";

        public const string HardwareAnalogOutputSection = "HardwareAnalogOutput";

        // Analog IO for TM3
        public const string HardwareTm3AnalogInputSection = "HardwareTm3AnalogInputSection";

        public const string HardwareTm3AnalogOutputSection = "HardwareTm3AnalogOutputSection";

        // Discret IO for TM3
        public const string HardwareTm3DiscretInputsSection = "HardwareTm3DiscretInputsSection";

        public const string HardwareTm3DiscretOutputsSection = "HardwareTm3DiscretOutputsSection";

        // Discret IO for TM2 / TM221
        public const string HardwareTm2DiscretInputsSection = "HardwareTm2DiscretInputsSection";

        public const string HardwareTm2DiscretOutputsSection = "HardwareTm2DiscretOutputsSection";

        // Analog IO for TM2
        private const string Tm2HardwareSectionFormat = "Hardware{0}AnalogIoSection";

        /// <summary>
        /// Builds a TM2 analog id from a module reference: "TM2AMI2HT" becomes
        /// "HardwareTM2AMI2HTAnalogIoSection", which equals HardwareTM2AMI2HTAnalogIoSection and so
        /// has a map entry. A reference with no matching constant yields a key the map lacks, and
        /// LaunchHelp then falls back to an empty path. A null reference formats as empty text,
        /// giving "HardwareAnalogIoSection".
        /// </summary>
        public static string GetTm2HelpSection(string moduleReference)
        {
            return string.Format(Tm2HardwareSectionFormat, moduleReference);
        }

        /// <summary>
        /// The values of these twelve constants must keep the "Hardware{0}AnalogIoSection" shape,
        /// or GetTm2HelpSection will build ids that no longer match them.
        /// </summary>
        public const string HardwareTM2ALM3LTAnalogIoSection = "HardwareTM2ALM3LTAnalogIoSection";

        public const string HardwareTM2AMI2HTAnalogIoSection = "HardwareTM2AMI2HTAnalogIoSection";

        public const string HardwareTM2AMI2LTAnalogIoSection = "HardwareTM2AMI2LTAnalogIoSection";

        public const string HardwareTM2AMI4LTAnalogIoSection = "HardwareTM2AMI4LTAnalogIoSection";

        public const string HardwareTM2AMI8HTAnalogIoSection = "HardwareTM2AMI8HTAnalogIoSection";

        public const string HardwareTM2AMM3HTAnalogIoSection = "HardwareTM2AMM3HTAnalogIoSection";

        public const string HardwareTM2AMM6HTAnalogIoSection = "HardwareTM2AMM6HTAnalogIoSection";

        public const string HardwareTM2AMO1HTAnalogIoSection = "HardwareTM2AMO1HTAnalogIoSection";

        public const string HardwareTM2ARI8HTAnalogIoSection = "HardwareTM2ARI8HTAnalogIoSection";

        public const string HardwareTM2ARI8LRJAnalogIoSection = "HardwareTM2ARI8LRJAnalogIoSection";

        public const string HardwareTM2ARI8LTAnalogIoSection = "HardwareTM2ARI8LTAnalogIoSection";

        public const string HardwareTM2AVO2HTAnalogIoSection = "HardwareTM2AVO2HTAnalogIoSection";

        // Discret IO (rest)

        public const string HardwareDiscretInputsSection = "HardwareDiscretInputs";

        /// <summary>
        /// Generic discrete I/O ids, mapped to two separate programming pages.
        /// </summary>
        public const string HardwareDiscretOutputsSection = "HardwareDiscretOutputs";

        // Ethernet
        public const string EthernetSection = "Ethernet";

        // Ethernet/IP
        public const string EthernetIpSection = "EthernetIp";

        // Axis and high speed counter
        public const string HardwareHighSeedCounterSection = "HardwareHighSeedCounter";

        public const string HardwareHighSeedCounterAssistantSection = "HardwareHighSeedCounterAssistant";

        // Power consumptions
        public const string ConsumptionInfosSection = "ConsumptionInfos";

        // Point to point
        public const string ModbusSection = "Modbus";

        public const string HardwarePulseTrainOutputSection = "HardwarePulseTrainOutput";

        public const string HardwarePulseTrainOutputAssistantSection = "HardwarePulseTrainOutputAssistant";

        public const string SerialLineSection = "SerialLine";

        // M251 - TMC cartridge
        public const string CartridgeSection = "CartridgeSection";
        /// <summary>
        /// Private, so outside code reaches this pattern only through GetCartridgeSection.
        /// CartridgeSection above is a separate fixed id with its own generic page.
        /// </summary>
        private const string CartridgeSectionFormat = "Cartridge{0}Section";

        /// <summary>
        /// Inserts the cartridge reference: "TMC2AI2" gives "CartridgeTMC2AI2Section", which equals
        /// CartridgeTMC2AI2Section and is therefore mapped. Any reference without a matching
        /// constant below produces an unmapped id and an empty help path.
        /// </summary>
        public static string GetCartridgeSection(string cartridgeReference)
        {
            return string.Format(CartridgeSectionFormat, cartridgeReference);
        }

        /// <summary>
        /// Each of these values has to follow the "Cartridge{0}Section" pattern exactly for
        /// GetCartridgeSection results to find them.
        /// </summary>
        public const string CartridgeTMC2AI2Section = "CartridgeTMC2AI2Section";

        public const string CartridgeTMC2AQ2CSection = "CartridgeTMC2AQ2CSection";

        public const string CartridgeTMC2AQ2VSection = "CartridgeTMC2AQ2VSection";

        public const string CartridgeTMC2HOIS01Section = "CartridgeTMC2HOIS01Section";

        public const string CartridgeTMC2PACK01Section = "CartridgeTMC2PACK01Section";

        public const string CartridgeTMC2TI2Section = "CartridgeTMC2TI2Section";

        public const string CartridgeTMC2SL1Section = "CartridgeTMC2SL1Section";

        public const string CartridgeTMC2CONV01Section = "CartridgeTMC2CONV01Section";

        // Device information
	    public const string DeviceInformationsSection		        = "DeviceInformations";
	    public const string Tm3ModuleInformationsSection		    = "Tm3ModuleInformations";
        public const string Tm2ModuleInformationsSection            = "Tm2ModuleInformations";

        #endregion Hardware

        #region Catalogs

        /// <summary>
        /// Catalog ids. Most point into a different help file per module group, while Catalogue
        /// itself shares its page with HardwareSection.
        /// </summary>
        public const string Catalogue = "Catalog";

        public const string CatalogueM221 = "CatalogueM221";

        public const string CatalogueTm3A = "CatalogueTM3A";

        public const string CatalogueTm2A = "CatalogueTM2A";

        public const string CatalogueTm2D = "CatalogueTM2D";

        public const string CatalogueTm3D = "CatalogueTM3D";

        public const string CatalogueTm3E = "CatalogueTM3E";

        public const string CatalogueTm3S = "CatalogueTM3S";

        public const string CatalogueTm3Tr = "CatalogueTM3TR";

        public const string CatalogueTmc2 = "CatalogueTMC2";

        #endregion

        #region Transversal Logic

        /// <summary>
        /// Task and tree ids. PeriodicTaskSection holds "FastTask", and a control must carry that
        /// value, not anything derived from the constant name.
        /// </summary>
        public const string TaskTreeSection = "TaskTree";

        public const string EventSection = "Event";

        public const string TaskFreeSection = "TaskFree";

        public const string BehaviorSection = "Behavior";

        public const string MasterTaskSection = "MasterTask";

        public const string PeriodicTaskSection = "FastTask";

        public const string SymbolListSection = "SymbolList";

        public const string WatchListSection = "WatchList";

        public const string ToolTreeSection = "ToolTree";

        #region Tool modal

        /// <summary>
        /// Ids for the tool dialogs. Several of them share one page and differ only by anchor, for
        /// example ConstantObjectSection, MemoryBitSection and MemoryObjectSection.
        /// </summary>
        public const string ConstantObjectSection = "ConstantObject";

        public const string MemoryBitSection = "MemoryBit";

        public const string MemoryObjectSection = "MemoryObject";

        public const string SystemBitSection = "SystemBit";

        public const string SystemWordSection = "SystemWord";

        public const string CounterSection = "Counter";

        public const string DrumSection = "Drum";

        public const string FastCounterSection = "FastCounter";

        public const string MsgSection = "Msg";

        public const string PidSection = "Pid";

        public const string InputStatus = "InputStatus";

        public const string OutputStatus = "OutputStatus";

        public const string PidAssistantGeneralSection = "PidAssistantGeneral";

        public const string PidAssistantInputSection = "PidAssistantInput";

        public const string PidAssistantPidSection = "PidAssistantPid";

        public const string PidAssistantAtSection = "PidAssistantAt";

        public const string PidAssistantOutputSection = "PidAssistantOutput";

        public const string RegisterSection = "Register";

        public const string ScheduleBlockSection = "ScheduleBlock";

        public const string ShiftBitRegisterSection = "ShiftBitRegister";

        public const string StepCounterSection = "StepCounter";

        public const string TimerSection = "Timer";

        #endregion

        #region Program

        /// <summary>
        /// Program tab ids. Like the others, each is looked up in the map by its value.
        /// </summary>
        public const string ProgramDebugSection = "ProgramDebug";

        public const string CrossReferencesSection = "CrossReferences";

        public const string ProgramIoSection = "ProgramIoObjects";

        public const string ProgramHighSeedCounterSection = "ProgramHighSeedCounterSection";

        public const string ProgramPulseTrainOutputSection = "ProgramPulseTrainOutputSection";

        public const string MemoryConsumptionViewSection = "MemoryConsumptionViewSection";

        #region Guided Tabs

        // M221
        public const string InputAssemblySection = "InputAssemblySection";

        /// <summary>
        /// Guided tab ids. Each maps to its own page, except that the four Grafcet ids below all
        /// share one path.
        /// </summary>
        public const string OutputAssemblySection = "OutputAssemblySection";

        public const string InputRegisterSection = "InputRegisterSection";

        public const string OutputRegisterSection = "OutputRegisterSection";

        public const string TraceAssistantSection = "TraceAssistantSection";

        // IL
        public const string IlLadderPouSection = "IlLadderPouSection";

        public const string IlLadderRungSection = "IlLadderRungSection";

        // Grafcet
        public const string GrafcetPouSection = "GrafcetPouSection";

        public const string GrafcetStepPouSection = "GrafcetStepPouSection";

        public const string GrafcetTransitionsSection = "GrafcetTransitionsSection";

        public const string GrafcetTransitionRungSection = "GrafcetTransitionRungSection";

        // GrafcetEditor
        public const string GrafcetEditorSection = "GrafcetEditorSection";

        #endregion

        #region Guided Popins

        // M221
        public const string ProgramAnalogOutput = "ProgramAnalogOutput";

        public const string ProgramAnalogInput = "ProgramAnalogInput";

        public const string ProgramDigitalInput = "ProgramDigitalInput";

        public const string ProgramDigitalOutput = "ProgramDigitalOutput";

        // Point to point - MC - PTO
        public const string McPowerPtoSection = "McPowerPtoConfiguration";

        /// <summary>
        /// Each motion configuration id here maps to the same path as the LadderElement constant
        /// for the same block. The configuration popin and the ladder element therefore open one
        /// topic.
        /// </summary>
        public const string McMoveVelocityPtoSection = "McMoveVelocityPtoConfiguration";

        public const string McMoveRelativePtoSection = "McMoveRelativePtoConfiguration";

        public const string McMoveAbsolutePtoSection = "McMoveAbsolutePtoConfiguration";

        public const string McHomePtoSection = "McHomePtoConfiguration";

        public const string McSetPositionPtoSection = "McSetPositionPtoConfiguration";

        public const string McStopPtoSection = "McStopPtoConfiguration";

        public const string McHaltPtoSection = "McHaltPtoConfiguration";

        public const string McReadActualVelocityPtoSection = "McReadActualVelocityPtoConfiguration";

        public const string McReadActualPositionPtoSection = "McReadActualPositionPtoConfiguration";

        public const string McReadStsPtoSection = "McReadStsPtoConfiguration";

        public const string McReadMotionStatePtoSection = "McReadMotionStatePtoConfiguration";

        public const string McReadAxisErrorPtoSection = "McReadAxisErrorPtoConfiguration";

        public const string McResetPtoSection = "McResetPtoConfiguration";

        public const string McTouchProbePtoSection = "McTouchProbePtoConfiguration";

        public const string McAbortTriggerPtoSection = "McAbortTriggerPtoConfiguration";

        public const string McReadParameterPtoSection = "McReadParameterPtoConfiguration";

        public const string McWriteParameterPtoSection = "McWriteParameterPtoConfiguration";
              
        /// <summary>
        /// MotionTaskTablesConfiguration and MotionTaskTablesAssistant share one page, and the
        /// assistant adds an anchor on it.
        /// </summary>
        public const string MotionTaskTablesConfiguration = "MotionTaskTablesConfiguration";

        public const string MotionTaskTablesAssistant = "MotionTaskTablesAssistant";

        public const string McMotionTaskPtoConfiguration = "McMotionTaskPtoConfiguration";

        // Communication
        public const string ReadVarBasicSection = "ReadVarBasicConfiguration";

        /// <summary>
        /// Communication popin ids. Unlike the motion ones, they map to pages separate from their
        /// LadderElement counterparts.
        /// </summary>
        public const string WriteVarBasicSection = "WriteVarBasicConfiguration";

        public const string WriteReadVarBasicSection = "WriteReadVarBasicConfiguration";

        public const string SendRecvMsgBasicSection = "SendRecvMsgBasicConfiguration";

        public const string SendRecvSmsSection = "SendRecvSMSConfiguration";

        #endregion

        #region IL editor

        public const string ProgramEditorSection = "ProgramEditor";

        public const string IlEditorSection = "IlEditor";

        #endregion IL editor

        #region Ladder

        // Ladder
        public const string LadderElementComparaisonBlock = "LadderElement_ComparisonBlock";

        /// <summary>
        /// Ladder element ids. JumpOrCall and ConstantBlock share the anchor used by
        /// LadderButtonOther. ComparisonBlock and OperationBlock share pages with their toolbar
        /// buttons.
        /// </summary>
        public const string LadderElementOperationBlock = "LadderElement_OperationBlock";

        public const string LadderElementJumpOrCall = "LadderElement_JumpOrCall";

        public const string LadderElementContactOrCoil = "LadderElement_ContactOrCoil";

        public const string LadderElementConstantBlock = "LadderElement_ConstantBlock";

        public const string LadderElementFunctionBlock = "LadderElement_FunctionBlock";

        public const string LadderElementTimer = "LadderElement_Timer";

        public const string LadderElementRegister = "LadderElement_Register";

        public const string LadderElementShiftBitRegister = "LadderElement_ShiftBitRegister";

        public const string LadderElementCounter = "LadderElement_Counter";

        public const string LadderElementStepCounter = "LadderElement_StepCounter";

        public const string LadderElementFastCounter = "LadderElement_FastCounter";

        public const string LadderElementHighSpeedCounter = "LadderElement_HighSpeedCounter";

        public const string LadderElementDrum = "LadderElement_Drum";

        public const string LadderElementPulse = "LadderElement_Pulse";

        public const string LadderElementModulationPulse = "LadderElement_ModulationPulse";

        public const string LadderElementMessage = "LadderElement_Message";

        public const string LadderElementFrequencyGenerator = "LadderElement_FrequencyGenerator";

        // Point to point (PTO)

        public const string LadderElementMcPowerPto = "LadderElement_McPowerPto";

        public const string LadderElementMcMoveVelocityPto = "LadderElement_McMoveVelocityPto";

        public const string LadderElementMcMoveRelativePto = "LadderElement_McMoveRelativePto";

        public const string LadderElementMcMoveAbsolutePto = "LadderElement_McMoveAbsolutePto";

        public const string LadderElementMcHomePto = "LadderElement_McHomePto";

        public const string LadderElementMcSetPositionPto = "LadderElement_McSetPositionPto";

        public const string LadderElementMcStopPto = "LadderElement_McStopPto";

        public const string LadderElementMcHaltPto = "LadderElement_McHaltPto";

        public const string LadderElementMcReadActualVelocityPto = "LadderElement_McReadActualVelocityPto";

        public const string LadderElementMcReadActualPositionPto = "LadderElement_McReadActualPositionPto";

        public const string LadderElementMcReadStsPto = "LadderElement_McReadStsPto";

        public const string LadderElementMcReadMotionStatePto = "LadderElement_McReadMotionStatePto";

        public const string LadderElementMcReadAxisErrorPto = "LadderElement_McReadAxisErrorPto";

        public const string LadderElementMcResetPto = "LadderElement_McResetPto";

        public const string LadderElementMcTouchProbePto = "LadderElement_McTouchProbePto";

        public const string LadderElementMcAbortTriggerPto = "LadderElement_McAbortTriggerPto";

        public const string LadderElementMcReadParameterPto = "LadderElement_McReadParameterPto";

        public const string LadderElementMcWriteParameterPto = "LadderElement_McWriteParameterPto";

        /// <summary>
        /// Its value is written without the underscore that its neighbours use. Controls must carry
        /// the text exactly as written here.
        /// </summary>
        public const string LadderElementMcMotionTaskPto = "LadderElementMcMotionTaskPto";

        // Communication
        public const string LadderElementReadVarBasic = "LadderElement_ReadVarBasic";

        public const string LadderElementWriteVarBasic = "LadderElement_WriteVarBasic";

        public const string LadderElementWriteReadVarBasic = "LadderElement_WriteReadVarBasic";

        public const string LadderElementSendRecvMsgBasic = "LadderElement_SendRecvMsgBasic";

        public const string LadderElementSendRecvSMS   = "LadderElement_SendRecvSMS";

        // Ladder Toolbar
        public const string ProgramEditorToolbar = "ProgramEditorToolbar";

        /// <summary>
        /// Toolbar button ids. Most resolve to anchors on one shared ladder page, while
        /// CompareBlock, FunctionBlock and OperationBlock point to pages of their own.
        /// </summary>
        public const string LadderButtonManageRungs = "LadderButton_ManageRungs";

        public const string LadderButtonBranchingMode = "LadderButton_BranchingMode";

        public const string LadderButtonSelection = "LadderButton_Selection";

        public const string LadderButtonContact = "LadderButton_Contact";

        public const string LadderButtonCompareBlock = "LadderButton_ComparBlock";

        public const string LadderButtonXor = "LadderButton_XOR";

        public const string LadderButtonFunctionBlock = "LadderButton_FunctionBlock";

        public const string LadderButtonCoil = "LadderButton_Coil";

        public const string LadderButtonOperationBlock = "LadderButton_OperationBlock";

        public const string LadderButtonOther = "LadderButton_Other";

        public const string LadderButtonGrafcetStep = "LadderButton_GrafcetStep";

        #endregion

        #endregion Program

        #region Commissioning

        /// <summary>
        /// Commissioning ids, each mapped to its own page. MemoryManagement is the only one of
        /// these whose path carries an anchor.
        /// </summary>
        public const string MemoryManagement = "MemoryManagement";

        public const string RtcTime = "RtcTime";

        public const string CheckPlc = "CheckPlc";

        public const string ControllerUpdate = "ControllerUpdate";

        public const string CommissioningConnect = "Connect";

        #endregion

        #region Report tool

        /// <summary>
        /// All three report ids resolve to anchors on one shared page.
        /// </summary>
        public const string ReportPreview = "ReportPreview";

        public const string ReportPreviewBom = "ReportPreviewBom";

        public const string ReportSettings = "ReportSettings";

        #endregion

        #endregion Transversal Logic

	    #region Display - Tm3 screen

        /// <summary>
        /// This is the constant the map is filled with under the "Display" key. DisplaySection
        /// holds the same value and therefore reaches this entry too.
        /// </summary>
        public const string DisplayTabSection = "Display";
        
        /// <summary>
        /// Display screen ids. Several of them share a page and differ only by anchor, for example
        /// DisplayGeneralPropertiesSection and DisplayF1F2ButtonAssignmentsSection.
        /// </summary>
        public const string DisplayScreenDescriptionSection = "DisplayScreenDescriptionSection";

        public const string DisplayGeneralPropertiesSection = "DisplayGeneralPropertiesSection";

        public const string DisplayPasswordProtectionSection = "DisplayPasswordProtectionSection";

        public const string DisplayPageConfigurationSection = "DisplayPageConfigurationSection";

        public const string DisplayPageElementsSection = "DisplayPageElementsSection";

        public const string DisplayPagePropertiesSection = "DisplayPagePropertiesSection";

        public const string DisplayButtonsDescriptionSection = "DisplayButtonsDescriptionSection";

        public const string DisplayFreeButtonAssignmentsSection = "DisplayFreeButtonAssignmentsSection";

        public const string DisplayF1F2ButtonAssignmentsSection = "DisplayF1F2ButtonAssignmentsSection";

        public const string DisplayAddPageSection = "DisplayAddPageSection";

        public const string DisplayDeletePageSection = "DisplayDeletePageSection";

        public const string DisplayExportPageSection = "DisplayExportPageSection";

        public const string DisplayImportPageSection = "DisplayImportPageSection";

        public const string DisplayActionsSection = "DisplayActionsSection";

        public const string DisplayAlarmsSection = "DisplayAlarmsSection";
        
	    #endregion

        /// <summary>
        /// Needs the window whose input bindings and preview mouse event the helper will use. The
        /// helper does nothing with that window until SubscribeF1ToHelp is called.
        /// </summary>
        public HelpSubscriptionHelper(Window window)
        {
            this._relativeWindow = window;
            // Starts empty. It is filled only through RegisterType and read only during the upward
            // walk.
            this._sectionsEventDictionary = new Dictionary<Type, EventHandler<HelpSectionEventArgs>>();
            this._startUnderMouseHelpHandler = this.StartUnderMouseHelpHandler;

            // Rebuilds the shared static map on every construction and replaces the previous
            // instance's dictionary. Every call adds the same entries, so all instances see
            // identical content. A duplicate key in the list would throw ArgumentException here
            // and abort construction.
            InitializeSectionToHelpChapterDictionary();
        }


        /// <summary>
        /// Fills the id-to-path map. Each path is an HTML Help reference: the compiled help file
        /// name, then "::/" and the page inside that file, optionally followed by "#" and an anchor
        /// on the page. Keys must be unique because Add throws on duplicates. Values may repeat,
        /// and many do.
        /// </summary>
        private static void InitializeSectionToHelpChapterDictionary()
        {
            // A fresh dictionary on each call, so a second construction does not hit duplicate-key
            // errors from the entries the first one added.
            _sectionToHelpChapter = new Dictionary<string, string>();

            #region resource

            // * The base document for the SoMachineBasic help is sombopgd.chm from its version 1.4. 
            // * This one includes system help (User Interface).
            // * The second document is for each hardware module:
            //      * XC document: m221hw.chm
            //      * TM3 document: tm3diohw.chm, tm3aiohw.chm, tm3shw.chm, tm3trrvhw.chm and tm3eiohw.chm
            //      * TM2 document: tm2diohw.chm

            // * The two last ones are for the programming
            //      * M221 programming (after V1.4 version) : m221prg.chm
            //      * TM3 programming (partially and only during the v1.3 version) : tm3smbpg.chm

            #endregion

            #region Chapter 1. Application behavior
            // ----------------------
            // START PAGE
            // ----------------------
            _sectionToHelpChapter.Add(RegisterSmbSection, "sombopgd.chm::/sombopgd_D-SE-0027766.htm"); //Registration
            // Start page and general UI entries. The keys are the constant values, so
            // RegisterSmbSection, for example, is looked up as "SPRegister".
            _sectionToHelpChapter.Add(LatestNewsSection, "sombopgd.chm::/sombopgd_D-SE-0027764.htm"); //Latest News
            _sectionToHelpChapter.Add(ProjectSection, "sombopgd.chm::/sombopgd_D-SE-0027768.htm"); //Projects
            _sectionToHelpChapter.Add(ConnectSection,  "sombopgd.chm::/sombopgd_D-SE-0027773.htm"); //Connect
            _sectionToHelpChapter.Add(TemplateSection, "sombopgd.chm::/sombopgd_D-SE-0027774.htm"); //Templates
            _sectionToHelpChapter.Add(ToolbarSection, "sombopgd.chm::/sombopgd_D-SE-0027758.htm"); // Toolbar
            _sectionToHelpChapter.Add(StatusBarSection, "sombopgd.chm::/sombopgd_D-SE-0027759.htm"); // Event Viewer

            // ----------------------
            // SYSTEM OPTIONS
            // ----------------------
            _sectionToHelpChapter.Add(SystemSettingsSection, "sombopgd.chm::/sombopgd_D-SE-0027791.htm");
            // SystemSettingsSection and GeneralSettingSection share this exact path. The two
            // entries after it add anchors on the same page.
            _sectionToHelpChapter.Add(GeneralSettingSection, "sombopgd.chm::/sombopgd_D-SE-0027791.htm");
            _sectionToHelpChapter.Add(LadderEditorSettingSection, "sombopgd.chm::/sombopgd_D-SE-0027791.htm#D-SE-0027791.4");
            _sectionToHelpChapter.Add(ConfigurationSettingSection, "sombopgd.chm::/sombopgd_D-SE-0027791.htm#D-SE-0027791.5");

            #region Properties

            // PropertiesSection has a page of its own. The five property entries after it are
            // anchors on one other shared page.
            _sectionToHelpChapter.Add(PropertiesSection, "sombopgd.chm::/sombopgd_D-SE-0030014.htm");
            _sectionToHelpChapter.Add(FrontPageSection, "sombopgd.chm::/sombopgd_D-SE-0027262.htm#D-SE-0027262.7");
            _sectionToHelpChapter.Add(ProjetProtectionSection, "sombopgd.chm::/sombopgd_D-SE-0027262.htm#D-SE-0027262.10");
            _sectionToHelpChapter.Add(CompanySection, "sombopgd.chm::/sombopgd_D-SE-0027262.htm#D-SE-0027262.8");
            _sectionToHelpChapter.Add(ProjetInformationSection, "sombopgd.chm::/sombopgd_D-SE-0027262.htm#D-SE-0027262.9");
            _sectionToHelpChapter.Add(ApplicationProtectionSection, "sombopgd.chm::/sombopgd_D-SE-0027262.htm#D-SE-0027262.12");
            #endregion

            #endregion

            #region Chapter 2. Hardware

            // Catalogue, two lines below, maps to this same path.
            _sectionToHelpChapter.Add(HardwareSection, "sombopgd.chm::/sombopgd_D-SE-0027264.htm");
            #region Hardware editor

            _sectionToHelpChapter.Add(GraphicEditorSection, "sombopgd.chm::/sombopgd_D-SE-0027818.htm");       // Graphic editior
            _sectionToHelpChapter.Add(Catalogue, "sombopgd.chm::/sombopgd_D-SE-0027264.htm");                   // Catalog
            // Catalog entries per module group. CatalogueTm3S uses the same help file as
            // CatalogueTm3E but a different page string.
            _sectionToHelpChapter.Add(CatalogueM221, "m221hw.chm::/m221hw_D-SE-0025075.9.htm");                 // Catalog M221
            _sectionToHelpChapter.Add(CatalogueTm3D, "tm3diohw.chm::/tm3diohw_D-SE-0024997.htm#D-SE-0024997.9");  // Catalog TM3D
            _sectionToHelpChapter.Add(CatalogueTm3A, "tm3aiohw.chm::/tm3aiohw_D-SE-0034068.htm#D-SE-0034068.9");  // Catalog TM3A
            _sectionToHelpChapter.Add(CatalogueTm3E, "tm3eiohw.chm::/tm3eiohw_D-SE-0029538.htm#D-SE-0029538.9");  // Catalog TM3E
            _sectionToHelpChapter.Add(CatalogueTm2A, "tm2aiohw.chm::/tm2aiohw_D-RU-0004674.5.htm");               // Catalog TM2A
            _sectionToHelpChapter.Add(CatalogueTm2D, "tm2diohw.chm::/tm2diohw_D-RU-0004583.5.htm");               // Catalog TM2D
            _sectionToHelpChapter.Add(CatalogueTm3S, "tm3eiohw.chm::/tm3eiohw_D-SE-0029538.9.htm");               // Catalog TM3S
            _sectionToHelpChapter.Add(CatalogueTm3Tr, "tm3trrvhw.chm::/tm3trrvhw_D-SE-0025775.htm#D-SE-0025775.5");// Catalog TM3TR
            _sectionToHelpChapter.Add(CatalogueTmc2, "tmc2hw.chm::/tmc2hw_D-SE-0035420.htm#D-SE-0035420.9");    // Catalog TMC2

            #region XC

            // From here on, the keys are raw module references rather than constants. A hardware
            // control tagged with its reference, such as "TM221C16R", resolves without any mapping
            // step. A reference missing from this list resolves to an empty path.
            _sectionToHelpChapter.Add("TM221C16R", "m221hw.chm::/m221hw_D-SE-0025211.htm");
            _sectionToHelpChapter.Add("TM221C16T", "m221hw.chm::/m221hw_D-SE-0034863.htm");
            _sectionToHelpChapter.Add("TM221C16U", "m221hw.chm::/m221hw_D-SE-0056657.htm");
            _sectionToHelpChapter.Add("TM221C24R", "m221hw.chm::/m221hw_D-SE-0034864.htm");
            _sectionToHelpChapter.Add("TM221C24T", "m221hw.chm::/m221hw_D-SE-0034911.htm");
            _sectionToHelpChapter.Add("TM221C24U", "m221hw.chm::/m221hw_D-SE-0056658.htm");
            _sectionToHelpChapter.Add("TM221C40R", "m221hw.chm::/m221hw_D-SE-0034993.htm");
            _sectionToHelpChapter.Add("TM221C40T", "m221hw.chm::/m221hw_D-SE-0034915.htm");
            _sectionToHelpChapter.Add("TM221C40U", "m221hw.chm::/m221hw_D-SE-0056659.htm");
            _sectionToHelpChapter.Add("TM221CE16R", "m221hw.chm::/m221hw_D-SE-0034893.htm");
            _sectionToHelpChapter.Add("TM221CE16T", "m221hw.chm::/m221hw_D-SE-0034909.htm");
            _sectionToHelpChapter.Add("TM221CE16U", "m221hw.chm::/m221hw_D-SE-0056687.htm");
            _sectionToHelpChapter.Add("TM221CE24R", "m221hw.chm::/m221hw_D-SE-0034910.htm");
            _sectionToHelpChapter.Add("TM221CE24T", "m221hw.chm::/m221hw_D-SE-0034912.htm");
            _sectionToHelpChapter.Add("TM221CE24U", "m221hw.chm::/m221hw_D-SE-0056688.htm");
            _sectionToHelpChapter.Add("TM221CE40R", "m221hw.chm::/m221hw_D-SE-0034914.htm");
            _sectionToHelpChapter.Add("TM221CE40T", "m221hw.chm::/m221hw_D-SE-0034916.htm");
            _sectionToHelpChapter.Add("TM221CE40U", "m221hw.chm::/m221hw_D-SE-0056689.htm");
            // References that contain "/" are keys like any other, and a control must carry the
            // reference with the slash exactly as written.
            _sectionToHelpChapter.Add("TM221M16R/G", "m221hw.chm::/m221hw_D-SE-0025112.htm#D-SE-0025112.1");
            _sectionToHelpChapter.Add("TM221M16T/G", "m221hw.chm::/m221hw_D-SE-0025128.htm#D-SE-0025128.1");
            _sectionToHelpChapter.Add("TM221M32TK", "m221hw.chm::/m221hw_D-SE-0025134.htm#D-SE-0025134.1");
            _sectionToHelpChapter.Add("TM221ME16R/G", "m221hw.chm::/m221hw_D-SE-0025117.htm#D-SE-0025117.1");
            _sectionToHelpChapter.Add("TM221ME16T/G", "m221hw.chm::/m221hw_D-SE-0025126.htm#D-SE-0025126.1");
            _sectionToHelpChapter.Add("TM221ME32TK", "m221hw.chm::/m221hw_D-SE-0025140.htm#D-SE-0025140.1");
            // TM2 discrete module references. No key here may collide with any constant value, or
            // Add throws during construction.
            _sectionToHelpChapter.Add("TM2DAI8DT", "tm2diohw.chm::/tm2diohw_D-RU-0004775.htm");
            _sectionToHelpChapter.Add("TM2DDI16DK", "tm2diohw.chm::/tm2diohw_D-RU-0004766.htm");
            _sectionToHelpChapter.Add("TM2DDI16DT", "tm2diohw.chm::/tm2diohw_D-RU-0004608.htm#D-RU-0004608.1");
            _sectionToHelpChapter.Add("TM2DD132DK", "tm2diohw.chm::/tm2diohw_D-RU-0004771.htm");
            _sectionToHelpChapter.Add("TM2DDI8DT", "tm2diohw.chm::/tm2diohw_D-RU-0004761.htm");
            _sectionToHelpChapter.Add("TM2DDO16TK", "tm2diohw.chm::/tm2diohw_D-RU-0004793.htm");
            _sectionToHelpChapter.Add("TM2DDO16UK", "tm2diohw.chm::/tm2diohw_D-RU-0004805.htm");
            _sectionToHelpChapter.Add("TM2DDO32TK", "tm2diohw.chm::/tm2diohw_D-RU-0004797.htm");
            _sectionToHelpChapter.Add("TM2DDO32UK", "tm2diohw.chm::/tm2diohw_D-RU-0004809.htm");
            _sectionToHelpChapter.Add("TM2DDO8TT", "tm2diohw.chm::/tm2diohw_D-RU-0004789.htm");
            _sectionToHelpChapter.Add("TM2DDO8UT", "tm2diohw.chm::/tm2diohw_D-RU-0004801.htm");
            _sectionToHelpChapter.Add("TM2DMM24DRF", "tm2diohw.chm::/tm2diohw_D-RU-0004738.htm");
            _sectionToHelpChapter.Add("TM2DDM8DRT", "tm2diohw.chm::/tm2diohw_D-RU-0004698.htm");
            _sectionToHelpChapter.Add("TM2DRA16RT", "tm2diohw.chm::/tm2diohw_D-RU-0004643.htm");
            _sectionToHelpChapter.Add("TM2DRA8RT", "tm2diohw.chm::/tm2diohw_D-RU-0004784.htm");
            // These TM2 analog references point into one help file. The
            // HardwareTM2...AnalogIoSection ids further down point into another file for the same
            // modules. The module reference and the GetTm2HelpSection id for one module therefore
            // open different pages.
            _sectionToHelpChapter.Add("TM2ALM3LT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004756.htm");
            _sectionToHelpChapter.Add("TM2AMI2HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004704.htm");
            _sectionToHelpChapter.Add("TM2AMI2LT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004721.htm");
            _sectionToHelpChapter.Add("TM2AMI4LT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004749.htm");
            _sectionToHelpChapter.Add("TM2AMI8HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004750.htm");
            _sectionToHelpChapter.Add("TM2AMM3HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004754.htm");
            _sectionToHelpChapter.Add("TM2AMM6HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004755.htm");
            _sectionToHelpChapter.Add("TM2AMO1HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004752.htm");
            _sectionToHelpChapter.Add("TM2ARI8HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004751.htm");
            _sectionToHelpChapter.Add("TM2ARI8LRJ", "tm2aiohw.chm::/tm2aiohw_D-RU-0004757.htm");
            _sectionToHelpChapter.Add("TM2ARI8LT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004758.htm");
            _sectionToHelpChapter.Add("TM2AVO2HT", "tm2aiohw.chm::/tm2aiohw_D-RU-0004753.htm");

            // TM3 module references, each pointing into the help file of its module group.
            _sectionToHelpChapter.Add("TM3DI16K", "tm3diohw.chm::/tm3diohw_D-SE-0029464.htm#D-SE-0029464.1");
            _sectionToHelpChapter.Add("TM3DI16/G", "tm3diohw.chm::/tm3diohw_D-SE-0025252.htm#D-SE-0025252.1");
            _sectionToHelpChapter.Add("TM3DI32K", "tm3diohw.chm::/tm3diohw_D-SE-0025256.htm#D-SE-0025256.1");
            _sectionToHelpChapter.Add("TM3DI8A", "tm3diohw.chm::/tm3diohw_D-SE-0025001.htm#D-SE-0025001.1");
            _sectionToHelpChapter.Add("TM3DI8/G", "tm3diohw.chm::/tm3diohw_D-SE-0025247.htm");
            _sectionToHelpChapter.Add("TM3DM24R/G", "tm3diohw.chm::/tm3diohw_D-SE-0025282.htm#D-SE-0025282.1");
            _sectionToHelpChapter.Add("TM3DM8R/G", "tm3diohw.chm::/tm3diohw_D-SE-0025009.htm#D-SE-0025009.1");
            _sectionToHelpChapter.Add("TM3DQ16R/G", "tm3diohw.chm::/tm3diohw_D-SE-0025270.htm#D-SE-0025270.1");
            _sectionToHelpChapter.Add("TM3DQ16TK", "tm3diohw.chm::/tm3diohw_D-SE-0029482.htm#D-SE-0029482.1");
            _sectionToHelpChapter.Add("TM3DQ16T/G", "tm3diohw.chm::/tm3diohw_D-SE-0026641.htm#D-SE-0026641.1");
            _sectionToHelpChapter.Add("TM3DQ16UK", "tm3diohw.chm::/tm3diohw_D-SE-0029487.htm#D-SE-0029487.1");
            _sectionToHelpChapter.Add("TM3DQ16U/G", "tm3diohw.chm::/tm3diohw_D-SE-0025274.htm#D-SE-0025274.1");
            _sectionToHelpChapter.Add("TM3DQ32TK", "tm3diohw.chm::/tm3diohw_D-SE-0025278.htm#D-SE-0025278.1");
            _sectionToHelpChapter.Add("TM3DQ32UK", "tm3diohw.chm::/tm3diohw_D-SE-0029489.htm#D-SE-0029489.1");
            _sectionToHelpChapter.Add("TM3DQ8R/G", "tm3diohw.chm::/tm3diohw_D-SE-0025005.htm#D-SE-0025005.1");
            _sectionToHelpChapter.Add("TM3DQ8T/G", "tm3diohw.chm::/tm3diohw_D-SE-0025262.htm#D-SE-0025262.1");
            _sectionToHelpChapter.Add("TM3DQ8U/G", "tm3diohw.chm::/tm3diohw_D-SE-0025266.htm");
            _sectionToHelpChapter.Add("TM3AI2H/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0034754.htm");
            _sectionToHelpChapter.Add("TM3AI4/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0034964.htm");
            _sectionToHelpChapter.Add("TM3AI8/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0034876.htm");
            _sectionToHelpChapter.Add("TM3AM6/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0035102.htm");
            _sectionToHelpChapter.Add("TM3AQ2/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0035094.htm");
            _sectionToHelpChapter.Add("TM3AQ4/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0035098.htm");
            _sectionToHelpChapter.Add("TM3TI4/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0034820.htm");
            _sectionToHelpChapter.Add("TM3TI8T/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0035002.htm");
            _sectionToHelpChapter.Add("TM3TM3/G", "tm3aiohw.chm::/tm3aiohw_D-SE-0035106.htm");
            _sectionToHelpChapter.Add("TM3SAC5R/G", "tm3shw.chm::/tm3shw_D-SE-0036401.htm#D-SE-0036401.1");
            _sectionToHelpChapter.Add("TM3SAF5R/G", "tm3shw.chm::/tm3shw_D-SE-0036405.htm#D-SE-0036405.1");
            _sectionToHelpChapter.Add("TM3SAFL5R/G", "tm3shw.chm::/tm3shw_D-SE-0036409.htm");
            _sectionToHelpChapter.Add("TM3SAK6R/G", "tm3shw.chm::/tm3shw_D-SE-0036413.htm");
            _sectionToHelpChapter.Add("TM3XTYS4", "tm3eiohw.chm::/tm3eiohw_D-SE-0028631.htm#D-SE-0028631.1");
            _sectionToHelpChapter.Add("TM3_XTRA1_XREC1", "tm3trrvhw.chm::/tm3trrvhw_D-SE-0025780.htm");

            // These cartridge references point into one help file, while the Cartridge...Section
            // ids built by GetCartridgeSection point into another. The two spellings of one
            // cartridge therefore lead to different topics.
            _sectionToHelpChapter.Add("TMC2AI2", "tmc2hw.chm::/tmc2hw_D-SE-0035483.htm");
            _sectionToHelpChapter.Add("TMC2AQ2C", "tmc2hw.chm::/tmc2hw_D-SE-0035710.htm");
            _sectionToHelpChapter.Add("TMC2AQ2V", "tmc2hw.chm::/tmc2hw_D-SE-0035697.htm");
            _sectionToHelpChapter.Add("TMC2CONV01", "tmc2hw.chm::/tmc2hw_D-SE-0035713.htm");
            _sectionToHelpChapter.Add("TMC2HOIS01", "tmc2hw.chm::/tmc2hw_D-SE-0035703.htm");
            _sectionToHelpChapter.Add("TMC2PACK01", "tmc2hw.chm::/tmc2hw_D-SE-0035706.htm");
            _sectionToHelpChapter.Add("TMC2SL1", "tmc2hw.chm::/tmc2hw_D-SE-0035700.htm");
            _sectionToHelpChapter.Add("TMC2TI2", "tmc2hw.chm::/tmc2hw_D-SE-0035694.htm");

            _sectionToHelpChapter.Add(HardwareM221, "m221hw.chm::/m221hw_D-SE-0025075.htm#D-SE-0025075.9");
            #endregion


            // Hardware Module section in hardware editor for 1.4 update.
            _sectionToHelpChapter.Add(HardwareTm2, "m221prg.chm::/m221prg_D-SE-0030959.htm#D-SE-0030959.28");
            // HardwareTm2 and HardwareTm3 share one page and differ only by anchor.
            _sectionToHelpChapter.Add(HardwareTm3, "m221prg.chm::/m221prg_D-SE-0030959.htm#D-SE-0030959.27");

            // Generic analog I/O entries. The output id gets the same path as
            // HardwareTm3AnalogOutputSection.
            _sectionToHelpChapter.Add(HardwareAnalogInputSection, "m221prg.chm::/m221prg_D-SE-0030528.htm");
            _sectionToHelpChapter.Add(HardwareAnalogOutputSection, "tm3smbpg.chm::/tm3smbpg_D-SE-0037367.htm");
            _sectionToHelpChapter.Add(HardwareDiscretInputsSection, "m221prg.chm::/m221prg_D-SE-0030526.htm");
            _sectionToHelpChapter.Add(HardwareDiscretOutputsSection, "m221prg.chm::/m221prg_D-SE-0030527.htm");

            _sectionToHelpChapter.Add(HardwareTm3AnalogInputSection, "tm3smbpg.chm::/tm3smbpg_D-SE-0037365.htm");
            _sectionToHelpChapter.Add(HardwareTm3AnalogOutputSection, "tm3smbpg.chm::/tm3smbpg_D-SE-0037367.htm");

            // Discrete I/O entries. The two TM3 ids, input and output, share one anchor, while the
            // two TM2 ids use two different anchors.
            _sectionToHelpChapter.Add(HardwareTm2DiscretInputsSection, "tm2expprg.chm::/tm2expprg_D-SE-0027846.htm#D-SE-0027846.2");
            _sectionToHelpChapter.Add(HardwareTm3DiscretInputsSection, "tm3smbpg.chm::/tm3smbpg_D-SE-0027846.htm#D-SE-0027846.8");
            _sectionToHelpChapter.Add(HardwareTm2DiscretOutputsSection, "tm2expprg.chm::/tm2expprg_D-SE-0027846.htm#D-SE-0027846.3");
            _sectionToHelpChapter.Add(HardwareTm3DiscretOutputsSection, "tm3smbpg.chm::/tm3smbpg_D-SE-0027846.htm#D-SE-0027846.8");

            // These twelve entries are the targets of GetTm2HelpSection. A TM2 analog reference
            // not listed here builds an unmapped id.
            _sectionToHelpChapter.Add(HardwareTM2ALM3LTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0029883.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMI2HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027956.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMI2LTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027957.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMI4LTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027958.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMI8HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027961.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMM3HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0029881.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMM6HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0029882.htm");
            _sectionToHelpChapter.Add(HardwareTM2AMO1HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0029878.htm");
            _sectionToHelpChapter.Add(HardwareTM2ARI8HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027962.htm");
            _sectionToHelpChapter.Add(HardwareTM2ARI8LRJAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027963.htm");
            _sectionToHelpChapter.Add(HardwareTM2ARI8LTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0027964.htm");
            _sectionToHelpChapter.Add(HardwareTM2AVO2HTAnalogIoSection, "tm2expprg.chm::/tm2expprg_D-SE-0029880.htm");

            // Hardware configuration entries. The counter and pulse train assistant ids sit next
            // to their configuration ids but use separate pages.
            _sectionToHelpChapter.Add(EthernetSection, "m221prg.chm::/m221prg_D-SE-0030937.htm");
            _sectionToHelpChapter.Add(EthernetIpSection, "m221prg.chm::/m221prg_D-SE-0053629.htm");
            _sectionToHelpChapter.Add(ConsumptionInfosSection, "m221prg.chm::/m221prg_D-SE-0030922.htm");
            _sectionToHelpChapter.Add(HardwareHighSeedCounterSection, "m221prg.chm::/m221prg_D-SE-0030530.htm");
            _sectionToHelpChapter.Add(HardwareHighSeedCounterAssistantSection, "m221prg.chm::/m221prg_D-SE-0046637.htm");

            _sectionToHelpChapter.Add(ModbusSection, "m221prg.chm::/m221prg_D-SE-0030938.htm");
            _sectionToHelpChapter.Add(HardwarePulseTrainOutputSection, "m221prg.chm::/m221prg_D-SE-0030531.htm");
            _sectionToHelpChapter.Add(HardwarePulseTrainOutputAssistantSection, "m221prg.chm::/m221prg_D-SE-0046639.htm");
            _sectionToHelpChapter.Add(SerialLineSection, "m221prg.chm::/m221prg_D-SE-0030532.htm");
            // CartridgeSection is the generic cartridge page. The eight entries after it are the
            // ids GetCartridgeSection can produce that resolve to a page.
            _sectionToHelpChapter.Add(CartridgeSection, "tmc2hw.chm::/tmc2hw_D-SE-0035442.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2AI2Section, "tmc2prg.chm::/tmc2prg_D-SE-0037364.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2AQ2CSection, "tmc2prg.chm::/tmc2prg_D-SE-0037366.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2AQ2VSection, "tmc2prg.chm::/tmc2prg_D-SE-0037369.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2HOIS01Section, "tmc2prg.chm::/tmc2prg_D-SE-0037370.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2PACK01Section, "tmc2prg.chm::/tmc2prg_D-SE-0037371.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2TI2Section, "tmc2prg.chm::/tmc2prg_D-SE-0037372.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2SL1Section, "tmc2prg.chm::/tmc2prg_D-SE-0038381.htm");
            _sectionToHelpChapter.Add(CartridgeTMC2CONV01Section, "tmc2prg.chm::/tmc2prg_D-SE-0037347.htm");


		    // DeviceInformationsSection repeats the HardwareM221 path. The TM2 and TM3 module
		    // information ids that follow share one anchor.
		    _sectionToHelpChapter.Add(DeviceInformationsSection, "m221hw.chm::/m221hw_D-SE-0025075.htm#D-SE-0025075.9");
            _sectionToHelpChapter.Add(Tm2ModuleInformationsSection, "m221prg.chm::/m221prg_D-SE-0053643.htm#D-SE-0053643.1");
            _sectionToHelpChapter.Add(Tm3ModuleInformationsSection, "m221prg.chm::/m221prg_D-SE-0053643.htm#D-SE-0053643.1");

            #endregion

            #region Chapter 3. Software Programming

           
            #region Program

            _sectionToHelpChapter.Add(ProgramSection, "sombopgd.chm::/sombopgd_D-SE-0027827.htm");

            #region Editor

            // Editor entries. IlLadderPouSection and IlLadderRungSection get separate pages from
            // the general editor ones.
            _sectionToHelpChapter.Add(ProgramEditorSection, "sombopgd.chm::/sombopgd_D-SE-0027875.htm");
            _sectionToHelpChapter.Add(IlEditorSection, "sombopgd.chm::/sombopgd_D-SE-0027886.htm");
            _sectionToHelpChapter.Add(IlLadderPouSection, "sombopgd.chm::/sombopgd_D-SE-0027828.htm");
            _sectionToHelpChapter.Add(IlLadderRungSection, "sombopgd.chm::/sombopgd_D-SE-0028667.htm");
            // All four Grafcet tab ids resolve to one identical path and anchor.
            _sectionToHelpChapter.Add(GrafcetPouSection, "sombopgd.chm::/sombopgd_D-SE-0056752.htm#D-SE-0056752.1");
            _sectionToHelpChapter.Add(GrafcetStepPouSection, "sombopgd.chm::/sombopgd_D-SE-0056752.htm#D-SE-0056752.1");
            _sectionToHelpChapter.Add(GrafcetTransitionsSection, "sombopgd.chm::/sombopgd_D-SE-0056752.htm#D-SE-0056752.1");
            _sectionToHelpChapter.Add(GrafcetTransitionRungSection, "sombopgd.chm::/sombopgd_D-SE-0056752.htm#D-SE-0056752.1");
            _sectionToHelpChapter.Add(GrafcetEditorSection, "sombopgd.chm::/sombopgd_D-SE-0057104.htm");
            #endregion

            #region Ladder

            // Ladder toolbar entries. Each button id matches the value of its LadderButton
            // constant, underscores and spelling included.
            _sectionToHelpChapter.Add(ProgramEditorToolbar, "sombopgd.chm::/sombopgd_D-SE-0027874.htm");

            _sectionToHelpChapter.Add(LadderButtonManageRungs, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.28");
            _sectionToHelpChapter.Add(LadderButtonBranchingMode, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.34");
            _sectionToHelpChapter.Add(LadderButtonSelection, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.29");
            _sectionToHelpChapter.Add(LadderButtonContact, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.3");
            _sectionToHelpChapter.Add(LadderButtonCompareBlock, "sombopgd.chm::/sombopgd_D-SE-0033587.htm");
            _sectionToHelpChapter.Add(LadderButtonXor, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.30");
            _sectionToHelpChapter.Add(LadderButtonFunctionBlock, "sombgflg.chm::/sombgflg_D-SE-0027199.htm");
            _sectionToHelpChapter.Add(LadderButtonCoil, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.13");
            _sectionToHelpChapter.Add(LadderButtonOperationBlock, "sombopgd.chm::/sombopgd_D-SE-0033343.htm");
            _sectionToHelpChapter.Add(LadderButtonOther, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.31");

             _sectionToHelpChapter.Add(LadderButtonGrafcetStep, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.35");

            // Ladder element entries. A ladder element must supply one of these keys, either
            // through the attached property or through a RegisterType handler for its type.
            _sectionToHelpChapter.Add(LadderElementFrequencyGenerator, "m221aflg.chm::/m221aflg_D-SE-0057580.htm");
            _sectionToHelpChapter.Add(LadderElementFunctionBlock, "sombgflg.chm::/sombgflg_D-SE-0027150.htm");
            _sectionToHelpChapter.Add(LadderElementComparaisonBlock, "sombopgd.chm::/sombopgd_D-SE-0033587.htm");
            _sectionToHelpChapter.Add(LadderElementOperationBlock, "sombopgd.chm::/sombopgd_D-SE-0033343.htm");
            _sectionToHelpChapter.Add(LadderElementJumpOrCall, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.31");
            _sectionToHelpChapter.Add(LadderElementContactOrCoil, "sombopgd.chm::/sombopgd_D-SE-0027877.htm");
            _sectionToHelpChapter.Add(LadderElementConstantBlock, "sombopgd.chm::/sombopgd_D-SE-0027877.htm#D-SE-0027877.31");
            _sectionToHelpChapter.Add(LadderElementTimer, "sombgflg.chm::/sombgflg_D-SE-0027160.htm");
            _sectionToHelpChapter.Add(LadderElementRegister, "sombgflg.chm::/sombgflg_D-SE-0027219.htm");
            _sectionToHelpChapter.Add(LadderElementShiftBitRegister, "sombgflg.chm::/sombgflg_D-SE-0027238.htm");
            _sectionToHelpChapter.Add(LadderElementCounter, "sombgflg.chm::/sombgflg_D-SE-0027215.htm");
            _sectionToHelpChapter.Add(LadderElementStepCounter, "sombgflg.chm::/sombgflg_D-SE-0027241.htm");
            _sectionToHelpChapter.Add(LadderElementFastCounter, "m221aflg.chm::/m221aflg_D-SE-0027216.htm");
            _sectionToHelpChapter.Add(LadderElementHighSpeedCounter, "m221aflg.chm::/m221aflg_D-SE-0028195.htm");
            _sectionToHelpChapter.Add(LadderElementDrum, "sombgflg.chm::/sombgflg_D-SE-0027234.htm");
            _sectionToHelpChapter.Add(LadderElementPulse, "m221aflg.chm::/m221aflg_D-SE-0028198.htm");
            _sectionToHelpChapter.Add(LadderElementModulationPulse, "m221aflg.chm::/m221aflg_D-SE-0028196.htm");
            _sectionToHelpChapter.Add(LadderElementMessage, "sombgflg.chm::/sombgflg_D-SE-0031142.htm");

            // These motion block paths repeat exactly in the Mc...PtoSection entries below, so the
            // ladder element and its configuration popin open the same topic.
            _sectionToHelpChapter.Add(LadderElementMcPowerPto, "m221aflg.chm::/m221aflg_D-SE-0044500.htm");
            _sectionToHelpChapter.Add(LadderElementMcMoveVelocityPto, "m221aflg.chm::/m221aflg_D-SE-0044535.htm");
            _sectionToHelpChapter.Add(LadderElementMcMoveRelativePto, "m221aflg.chm::/m221aflg_D-SE-0044536.htm");
            _sectionToHelpChapter.Add(LadderElementMcMoveAbsolutePto, "m221aflg.chm::/m221aflg_D-SE-0044537.htm");
            _sectionToHelpChapter.Add(LadderElementMcHomePto, "m221aflg.chm::/m221aflg_D-SE-0044612.htm");
            _sectionToHelpChapter.Add(LadderElementMcSetPositionPto, "m221aflg.chm::/m221aflg_D-SE-0044613.htm");
            _sectionToHelpChapter.Add(LadderElementMcStopPto, "m221aflg.chm::/m221aflg_D-SE-0044538.htm");
            _sectionToHelpChapter.Add(LadderElementMcHaltPto, "m221aflg.chm::/m221aflg_D-SE-0044539.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadActualVelocityPto, "m221aflg.chm::/m221aflg_D-SE-0044616.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadActualPositionPto, "m221aflg.chm::/m221aflg_D-SE-0044617.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadStsPto, "m221aflg.chm::/m221aflg_D-SE-0044618.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadMotionStatePto, "m221aflg.chm::/m221aflg_D-SE-0044619.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadAxisErrorPto, "m221aflg.chm::/m221aflg_D-SE-0044620.htm");
            _sectionToHelpChapter.Add(LadderElementMcResetPto, "m221aflg.chm::/m221aflg_D-SE-0044621.htm");
            _sectionToHelpChapter.Add(LadderElementMcTouchProbePto, "m221aflg.chm::/m221aflg_D-SE-0044610.htm");
            _sectionToHelpChapter.Add(LadderElementMcAbortTriggerPto, "m221aflg.chm::/m221aflg_D-SE-0044611.htm");
            _sectionToHelpChapter.Add(LadderElementMcReadParameterPto, "m221aflg.chm::/m221aflg_D-SE-0044615.htm");
            _sectionToHelpChapter.Add(LadderElementMcWriteParameterPto, "m221aflg.chm::/m221aflg_D-SE-0044614.htm");
            _sectionToHelpChapter.Add(LadderElementMcMotionTaskPto, "m221aflg.chm::/m221aflg_D-SE-0056583.htm");

            // Communication element entries. Their configuration popins further down map to
            // different pages.
            _sectionToHelpChapter.Add(LadderElementReadVarBasic, "sombgflg.chm::/sombgflg_D-SE-0045388.htm");
            _sectionToHelpChapter.Add(LadderElementWriteVarBasic, "sombgflg.chm::/sombgflg_D-SE-0045480.htm");
            _sectionToHelpChapter.Add(LadderElementWriteReadVarBasic, "sombgflg.chm::/sombgflg_D-SE-0045502.htm");
            _sectionToHelpChapter.Add(LadderElementSendRecvMsgBasic, "sombgflg.chm::/sombgflg_D-SE-0045524.htm");
            _sectionToHelpChapter.Add(LadderElementSendRecvSMS, "sombgflg.chm::/sombgflg_D-SE-0053678.htm");

            #endregion
            #region Tasks

            // Task entries. PeriodicTaskSection is looked up under the key "FastTask".
            _sectionToHelpChapter.Add(TaskTreeSection, "sombopgd.chm::/sombopgd_D-SE-0027260.htm");
            _sectionToHelpChapter.Add(EventSection, "sombopgd.chm::/sombopgd_D-SE-0028759.htm");
            _sectionToHelpChapter.Add(TaskFreeSection, "sombopgd.chm::/sombopgd_D-SE-0027944.htm");
            _sectionToHelpChapter.Add(BehaviorSection, "sombopgd.chm::/sombopgd_D-SE-0027939.htm");
            _sectionToHelpChapter.Add(MasterTaskSection, "sombopgd.chm::/sombopgd_D-SE-0027825.htm");
            _sectionToHelpChapter.Add(PeriodicTaskSection, "sombopgd.chm::/sombopgd_D-SE-0033414.htm");
            #endregion Tasks

            _sectionToHelpChapter.Add(ToolTreeSection, "sombopgd.chm::/sombopgd_D-SE-0027832.htm");

            _sectionToHelpChapter.Add(SymbolListSection, "sombopgd.chm::/sombopgd_D-SE-0027837.htm");
            _sectionToHelpChapter.Add(WatchListSection, "sombopgd.chm::/sombopgd_D-SE-0027834.htm");
            _sectionToHelpChapter.Add(ProgramDebugSection, "sombopgd.chm::/sombopgd_D-SE-0027833.htm");
            _sectionToHelpChapter.Add(CrossReferencesSection, "sombopgd.chm::/sombopgd_D-SE-0027836.htm");

            // Constant and memory object entries differ only in anchor on one page. The system bit
            // and word entries after them point elsewhere.
            _sectionToHelpChapter.Add(ConstantObjectSection, "sombopgd.chm::/sombopgd_D-SE-0028655.htm#D-SE-0028655.6");
            _sectionToHelpChapter.Add(MemoryBitSection, "sombopgd.chm::/sombopgd_D-SE-0028655.htm#D-SE-0028655.3");
            _sectionToHelpChapter.Add(MemoryObjectSection, "sombopgd.chm::/sombopgd_D-SE-0028655.htm#D-SE-0028655.5");
            _sectionToHelpChapter.Add(SystemBitSection, "m221prg.chm::/m221prg_D-SE-0027489.htm");
            _sectionToHelpChapter.Add(SystemWordSection, "m221prg.chm::/m221prg_D-SE-0027490.htm");
            _sectionToHelpChapter.Add(InputStatus, "m221prg.chm::/m221prg_D-SE-0060122.htm#D-SE-0060122.1");
            _sectionToHelpChapter.Add(OutputStatus, "m221prg.chm::/m221prg_D-SE-0060132.htm#D-SE-0060132.1");
            _sectionToHelpChapter.Add(CounterSection, "sombgflg.chm::/sombgflg_D-SE-0033422.htm");
            _sectionToHelpChapter.Add(DrumSection, "sombgflg.chm::/sombgflg_D-SE-0033423.htm");
            _sectionToHelpChapter.Add(FastCounterSection, "m221aflg.chm::/m221aflg_D-SE-0033134.htm");
            _sectionToHelpChapter.Add(MsgSection, "sombgflg.chm::/sombgflg_D-SE-0033424.htm");
            _sectionToHelpChapter.Add(PidSection, "m221aflg.chm::/m221aflg_D-SE-0030895.htm#D-SE-0030895.2");
            // Each PID assistant tab has its own page, while PidSection above points at an anchor
            // on a different page.
            _sectionToHelpChapter.Add(PidAssistantGeneralSection, "m221aflg.chm::/m221aflg_D-SE-0030912.htm");
            _sectionToHelpChapter.Add(PidAssistantInputSection, "m221aflg.chm::/m221aflg_D-SE-0030913.htm");
            _sectionToHelpChapter.Add(PidAssistantPidSection, "m221aflg.chm::/m221aflg_D-SE-0030914.htm");
            _sectionToHelpChapter.Add(PidAssistantAtSection, "m221aflg.chm::/m221aflg_D-SE-0030917.htm");
            _sectionToHelpChapter.Add(PidAssistantOutputSection, "m221aflg.chm::/m221aflg_D-SE-0030918.htm");
            _sectionToHelpChapter.Add(RegisterSection, "sombgflg.chm::/sombgflg_D-SE-0033419.htm");
            _sectionToHelpChapter.Add(ScheduleBlockSection, "sombgflg.chm::/sombgflg_D-SE-0027240.htm");
            _sectionToHelpChapter.Add(ShiftBitRegisterSection, "sombgflg.chm::/sombgflg_D-SE-0033420.htm");
            _sectionToHelpChapter.Add(StepCounterSection, "sombgflg.chm::/sombgflg_D-SE-0033421.htm");
            _sectionToHelpChapter.Add(TimerSection, "sombgflg.chm::/sombgflg_D-SE-0033418.htm");
            _sectionToHelpChapter.Add(ProgramIoSection, "m221prg.chm::/m221prg_D-SE-0030803.htm");
            _sectionToHelpChapter.Add(ProgramHighSeedCounterSection, "m221aflg.chm::/m221aflg_D-SE-0044424.htm");
            _sectionToHelpChapter.Add(ProgramPulseTrainOutputSection, "m221aflg.chm::/m221aflg_D-SE-0044423.htm");
            _sectionToHelpChapter.Add(MemoryConsumptionViewSection, "sombopgd.chm::/sombopgd_D-SE-0027838.htm");

            // Guided tab entries for assemblies, registers and the trace assistant.
            _sectionToHelpChapter.Add(InputAssemblySection, "m221prg.chm::/m221prg_D-SE-0053531.htm");
            _sectionToHelpChapter.Add(OutputAssemblySection, "m221prg.chm::/m221prg_D-SE-0053528.htm#D-SE-0053528.1");
            _sectionToHelpChapter.Add(InputRegisterSection, "m221prg.chm::/m221prg_D-SE-0053530.htm");
            _sectionToHelpChapter.Add(OutputRegisterSection, "m221prg.chm::/m221prg_D-SE-0053527.htm");
            _sectionToHelpChapter.Add(TraceAssistantSection, "sombopgd.chm::/sombopgd_D-SE-0052342.htm#D-SE-0052342.1");

            // Entries for the program I/O popins. Each of the four has a separate page.
            _sectionToHelpChapter.Add(ProgramAnalogInput, "m221prg.chm::/m221prg_D-SE-0028192.htm");
            _sectionToHelpChapter.Add(ProgramAnalogOutput, "m221prg.chm::/m221prg_D-SE-0038465.htm");
            _sectionToHelpChapter.Add(ProgramDigitalInput, "m221prg.chm::/m221prg_D-SE-0028190.htm#D-SE-0028190.1");
            _sectionToHelpChapter.Add(ProgramDigitalOutput, "m221prg.chm::/m221prg_D-SE-0030712.htm");

            // Both motion task table ids share one page, and the assistant adds an anchor on it.
            _sectionToHelpChapter.Add(MotionTaskTablesConfiguration, "m221aflg.chm::/m221aflg_D-SE-0056586.htm");
            _sectionToHelpChapter.Add(MotionTaskTablesAssistant, "m221aflg.chm::/m221aflg_D-SE-0056586.htm#D-SE-0056586.7");

            _sectionToHelpChapter.Add(McPowerPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044500.htm");
            _sectionToHelpChapter.Add(McMoveVelocityPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044535.htm");
            _sectionToHelpChapter.Add(McMoveRelativePtoSection, "m221aflg.chm::/m221aflg_D-SE-0044536.htm");
            _sectionToHelpChapter.Add(McMoveAbsolutePtoSection, "m221aflg.chm::/m221aflg_D-SE-0044537.htm");
            _sectionToHelpChapter.Add(McHomePtoSection, "m221aflg.chm::/m221aflg_D-SE-0044612.htm");
            _sectionToHelpChapter.Add(McSetPositionPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044613.htm");
            _sectionToHelpChapter.Add(McStopPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044538.htm");
            _sectionToHelpChapter.Add(McHaltPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044539.htm");
            _sectionToHelpChapter.Add(McReadActualVelocityPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044616.htm");
            _sectionToHelpChapter.Add(McReadActualPositionPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044617.htm");
            _sectionToHelpChapter.Add(McReadStsPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044618.htm");
            _sectionToHelpChapter.Add(McReadMotionStatePtoSection, "m221aflg.chm::/m221aflg_D-SE-0044619.htm");
            _sectionToHelpChapter.Add(McReadAxisErrorPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044620.htm");
            _sectionToHelpChapter.Add(McResetPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044621.htm");
            _sectionToHelpChapter.Add(McTouchProbePtoSection, "m221aflg.chm::/m221aflg_D-SE-0044610.htm");
            _sectionToHelpChapter.Add(McAbortTriggerPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044611.htm");
            _sectionToHelpChapter.Add(McReadParameterPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044615.htm");
            _sectionToHelpChapter.Add(McWriteParameterPtoSection, "m221aflg.chm::/m221aflg_D-SE-0044614.htm");
            _sectionToHelpChapter.Add(McMotionTaskPtoConfiguration, "m221aflg.chm::/m221aflg_D-SE-0056583.htm");

            _sectionToHelpChapter.Add(ReadVarBasicSection, "sombgflg.chm::/sombgflg_D-SE-0045475.htm");
            _sectionToHelpChapter.Add(WriteVarBasicSection, "sombgflg.chm::/sombgflg_D-SE-0045484.htm");
            _sectionToHelpChapter.Add(WriteReadVarBasicSection, "sombgflg.chm::/sombgflg_D-SE-0045503.htm");
            _sectionToHelpChapter.Add(SendRecvMsgBasicSection, "sombgflg.chm::/sombgflg_D-SE-0045525.htm");
            _sectionToHelpChapter.Add(SendRecvSmsSection, "sombgflg.chm::/sombgflg_D-SE-0053679.htm#D-SE-0053679.1");

            #endregion
            #region Commissionning 

            // Commissioning entries. The key for CommissioningConnect is "Connect", not the start
            // page's "SPConnect".
            _sectionToHelpChapter.Add(CommissioningSection, "sombopgd.chm::/sombopgd_D-SE-0027892.htm");
            _sectionToHelpChapter.Add(CheckPlc, "sombopgd.chm::/sombopgd_D-SE-0027949.htm");
            _sectionToHelpChapter.Add(ControllerUpdate, "sombopgd.chm::/sombopgd_D-SE-0027914.htm");
            _sectionToHelpChapter.Add(MemoryManagement, "sombopgd.chm::/sombopgd_D-SE-0027916.htm#D-SE-0027916.1");
            _sectionToHelpChapter.Add(CommissioningConnect, "sombopgd.chm::/sombopgd_D-SE-0027907.htm");
            _sectionToHelpChapter.Add(RtcTime, "sombopgd.chm::/sombopgd_D-SE-0027950.htm");

            #endregion

            #region Report tool

            // Report entries, all anchors on one shared page.
            _sectionToHelpChapter.Add(ReportPreview, "sombopgd.chm::/sombopgd_D-SE-0052346.htm#D-SE-0052346.5");
            _sectionToHelpChapter.Add(ReportPreviewBom, "sombopgd.chm::/sombopgd_D-SE-0052346.htm#D-SE-0052346.6");
            _sectionToHelpChapter.Add(ReportSettings, "sombopgd.chm::/sombopgd_D-SE-0052346.htm#D-SE-0052346.4");

            #endregion


            #endregion

            #endregion

            #region Display

            // Entered under the key "Display", which both DisplayTabSection and DisplaySection
            // hold. A control tagged with either one opens this anchor.
            _sectionToHelpChapter.Add(DisplayTabSection, "tmh2ug.chm::/tmh2ug_D-SE-0046169.htm#D-SE-0046169.1");
            _sectionToHelpChapter.Add(DisplayButtonsDescriptionSection, "tmh2ug.chm::/tmh2ug_D-SE-0046169.htm#D-SE-0046169.3");
            _sectionToHelpChapter.Add(DisplayScreenDescriptionSection, "tmh2ug.chm::/tmh2ug_D-SE-0045870.htm#D-SE-0045870.1");
            _sectionToHelpChapter.Add(DisplayGeneralPropertiesSection, "tmh2ug.chm::/tmh2ug_D-SE-0046376.htm#D-SE-0046376.1");
            _sectionToHelpChapter.Add(DisplayF1F2ButtonAssignmentsSection, "tmh2ug.chm::/tmh2ug_D-SE-0046376.htm#D-SE-0046376.4");
            _sectionToHelpChapter.Add(DisplayPageConfigurationSection, "tmh2ug.chm::/tmh2ug_D-SE-0047151.htm#D-SE-0047151.1");
            _sectionToHelpChapter.Add(DisplayPagePropertiesSection, "tmh2ug.chm::/tmh2ug_D-SE-0047151.htm#D-SE-0047151.3");
            _sectionToHelpChapter.Add(DisplayPageElementsSection, "tmh2ug.chm::/tmh2ug_D-SE-0047151.htm#D-SE-0047151.4");
            _sectionToHelpChapter.Add(DisplayFreeButtonAssignmentsSection, "tmh2ug.chm::/tmh2ug_D-SE-0047151.htm#D-SE-0047151.5");
            _sectionToHelpChapter.Add(DisplayAddPageSection, "tmh2ug.chm::/tmh2ug_D-SE-0046377.htm#D-SE-0046377.3");
            _sectionToHelpChapter.Add(DisplayDeletePageSection, "tmh2ug.chm::/tmh2ug_D-SE-0046377.htm#D-SE-0046377.7");
            _sectionToHelpChapter.Add(DisplayExportPageSection, "tmh2ug.chm::/tmh2ug_D-SE-0046378.htm#D-SE-0046378.2");
            _sectionToHelpChapter.Add(DisplayImportPageSection, "tmh2ug.chm::/tmh2ug_D-SE-0046378.htm#D-SE-0046378.4");
            _sectionToHelpChapter.Add(DisplayPasswordProtectionSection, "tmh2ug.chm::/tmh2ug_D-SE-0046010.htm#D-SE-0046010.1");
            
            _sectionToHelpChapter.Add(DisplayActionsSection, "tmh2ug.chm::/tmh2ug_D-SE-0046387.htm#D-SE-0046387.1");
            _sectionToHelpChapter.Add(DisplayAlarmsSection, "tmh2ug.chm::/tmh2ug_D-SE-0046379.htm#D-SE-0046379.1");
            
            #endregion

            // Maps the empty id to an empty path. FindSectionIdByControl can return an empty
            // string when the upward walk ends on an empty id and the downward walk finds none.
            // This entry makes that case resolve to the same empty path an unknown id gets.
            _sectionToHelpChapter.Add(string.Empty, string.Empty);
        }

        /// <summary>
        /// Registers a handler that supplies a section id for controls of exactly this runtime
        /// type. Subclasses are not matched, because the lookup uses GetType(). Registering the
        /// same type twice throws ArgumentException from Dictionary.Add. Only the upward walk
        /// consults these handlers, and only for an element whose attached id is empty.
        /// </summary>
        public void RegisterType(Type type, EventHandler<HelpSectionEventArgs> handler)
        {
            this._sectionsEventDictionary.Add(type, handler);
        }

        /// <summary>
        /// Binds Shift+F1 on the window to StartUnderMouseHelpMode through a RelayCommand. The
        /// binding lives in the window's InputBindings, so it fires whenever the key reaches that
        /// window. Each call adds one more binding.
        /// </summary>
        public void SubscribeF1ToHelp()
        {
            // Subscibe When F1 key and shift is pressed

            this._relativeWindow.InputBindings.Add(new KeyBinding(new Presenters.Common.RelayCommand(StartUnderMouseHelpMode),
                    Key.F1,
                    ModifierKeys.Shift)
                );			
        }

        #region Management of cursor and clic to start help

        /// <summary>
        /// Toggles help mode, using the global override cursor as its only state flag. No help
        /// cursor means enter the mode and hook the next left click. A help cursor means leave the
        /// mode and unhook. The click handler clears the cursor, so Shift+F1 after a completed
        /// click starts a new round rather than cancelling.
        /// </summary>
        private void StartUnderMouseHelpMode(object obj)
        {
            if (Mouse.OverrideCursor != Cursors.Help)
            {                
                // put cursor in help mode and expect the next click to launch the help topic
                Mouse.OverrideCursor = Cursors.Help;
                // A preview (tunnelling) event, so the window sees the click before the element
                // under the mouse does.
                this._relativeWindow.PreviewMouseLeftButtonDown += this._startUnderMouseHelpHandler;
            }
            else
            {
                // cancel help mode
                Mouse.OverrideCursor = null;
                // Unhooks without launching help, so pressing Shift+F1 twice leaves the window as
                // it was.
                this._relativeWindow.PreviewMouseLeftButtonDown -= this._startUnderMouseHelpHandler;
            }
        }

        /// <summary>
        /// Handles the single click made in help mode. It resolves and opens help for the element
        /// under the mouse, then removes itself from the window.
        /// </summary>
        private void StartUnderMouseHelpHandler(object sender, MouseButtonEventArgs e)
        {
            // Cleared before LaunchHelp, so the help cursor is gone while the help request runs.
            Mouse.OverrideCursor = null;

            // Marking the preview event handled stops the click from reaching the control through
            // the normal mouse-down handlers. Choosing a button for help therefore does not also
            // press it.
            e.Handled = true;
            // The topmost element under the pointer. If it is not a FrameworkElement, for example
            // a text content element, the cast gives null and LaunchHelp ends up with an empty
            // path.
            FrameworkElement selectedElement_r = Mouse.DirectlyOver as FrameworkElement;

            LaunchHelp(selectedElement_r);
            Mouse.OverrideCursor = null;
            // Removing the handler ends help mode. Later clicks behave normally until Shift+F1 is
            // pressed again.
            this._relativeWindow.PreviewMouseLeftButtonDown -= this._startUnderMouseHelpHandler;
        }

        // called from event bound to CSH button in standard title bar
        public void LaunchHelp(FrameworkElement element = null)
        {
            // Does nothing unless the current presenter is a MainPresenter. In that case no help
            // opens and no error is raised.
            MainPresenter p = PresenterHelper.Presenter as MainPresenter;

            if (p != null)
            {
                // With the default null element both walks find nothing, so id is null.
                string id = this.FindSectionIdByControl(element);

                // Null or unknown ids fall back to an empty path, which is still passed to
                // HelpExecute. For example, an element tagged "Timer" gets the TimerSection path,
                // while one tagged "Foo" gets an empty string.
                string path = (id!=null && _sectionToHelpChapter.ContainsKey(id))? _sectionToHelpChapter[id] : string.Empty;

                // Launch the documentation
                p.HelpExecute(path);
            }
        }

        /// <summary>
        /// Static and shared by all instances, and replaced by every constructor call. LaunchHelp
        /// is an instance method, so the map has always been filled by the time it is read.
        /// </summary>
        private static Dictionary<string, string> _sectionToHelpChapter;

        /// <summary>
        /// The nearest id wins. The element and its ancestors are tried first. Only if none of them
        /// yields a non-empty id are the element's visible descendants searched.
        /// </summary>
        private string FindSectionIdByControl(FrameworkElement control)
        {
            string sectionId = WalkUpVisualTree(control);
            // The downward search runs for both null and empty results from the upward walk.
            if (string.IsNullOrEmpty(sectionId))
            {
                List<string> results = new List<string>();
                // Collects every id found below the element, in depth-first order with each parent
                // before its children.
                WalkDownVisualTree(control, results);
                if (results.Any())
                {
                    // Takes the last id collected. For example, a panel whose first child is
                    // tagged "Timer" and whose second child contains an element tagged "Counter"
                    // collects ["Timer", "Counter"] and picks "Counter".
                    sectionId = results.Last();
                }
            }
            // Returns null when there is no element or nothing is found. Returns an empty string
            // when the upward walk ended on an empty id and the downward walk found nothing.
            return sectionId;
        }

        /// <summary>
        /// Climbs from the element toward the root and stops at the first non-empty id. On each
        /// element the attached id wins, and the type handler is consulted only when that id is
        /// empty. A nearer element's handler therefore beats a farther ancestor's attached id.
        /// </summary>
        private string WalkUpVisualTree(FrameworkElement current)
        {
            // get the parents to HelpSubscriptionHelper
            string sectionId = null;
            // Continues while the id is null or empty, so a handler that leaves SectionId empty
            // lets the search keep climbing.
            while (current != null && string.IsNullOrEmpty(sectionId))
            {
                // Reads the id attached to this element through HelpProperty.
                sectionId = HelpProperty.GetSectionForControl(current);
                // Looks up the exact runtime type, so a handler registered for a base class is not
                // used for derived controls.
                if (string.IsNullOrEmpty(sectionId) && this._sectionsEventDictionary.ContainsKey(current.GetType()))
                {
                    // A fresh args object for each call. Whatever the handler writes to SectionId,
                    // including null, becomes the candidate id.
                    HelpSectionEventArgs args = new HelpSectionEventArgs();
                    // The element itself is passed as sender, so the handler can inspect it to
                    // choose an id.
                    this._sectionsEventDictionary[current.GetType()].Invoke(current, args);
                    sectionId = args.SectionId;
                }
                // Advances even after an id is found. The loop condition then ends the walk, and
                // the new value of current is not used.
                current = GetParent(current);
            }
            return sectionId;
        }

        /// <summary>
        /// Returns the visual parent only when it is a FrameworkElement other than the element
        /// itself. Any other parent, or reaching the root, ends the upward walk with null.
        /// </summary>
        private FrameworkElement GetParent(FrameworkElement control)
        {
            FrameworkElement parent = VisualTreeHelper.GetParent(control) as FrameworkElement;
            // The Equals check rules out an element reported as its own parent, which would
            // otherwise make WalkUpVisualTree loop forever.
            if (parent != null && !parent.Equals(control))
            {
                return parent;
            }
            return null;
        }

        /// <summary>
        /// Collects ids under an element, depth-first with each parent before its children. The
        /// starting element is checked whatever its visibility. A child is entered only if it is a
        /// FrameworkElement with Visibility.Visible. A Hidden or Collapsed child is skipped
        /// together with everything beneath it, and so is a child that is not a FrameworkElement.
        /// Recursion depth equals the depth of the visual tree.
        /// </summary>
        private void WalkDownVisualTree(FrameworkElement current, List<string> childrenSectionList)
        {
            // Covers LaunchHelp(null), where the upward walk returned null without running.
            if (current == null)
            {
                return;
            }
            string sectionId = HelpProperty.GetSectionForControl(current);
            // Empty and null ids are not added, so the list holds only usable keys, though they
            // may still be unknown to the map.
            if (!string.IsNullOrEmpty(sectionId))
            {
                // The id is added before recursing into children, which places a parent's id ahead
                // of its descendants' ids in the list.
                childrenSectionList.Add(sectionId);
            }
            // Children are visited in visual child index order, and that order decides which id
            // ends up last.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount (current); i++)
            {
                FrameworkElement child = VisualTreeHelper.GetChild(current, i) as FrameworkElement;
                // Filtering at the child level means that a hidden subtree contributes no ids even
                // if elements deeper inside it are marked Visible.
                if (child != null && child.Visibility == Visibility.Visible)
                {
                    WalkDownVisualTree(child, childrenSectionList);
                }
            }
        }

        #endregion

        /// <summary>
        /// Target of the Shift+F1 binding and of the single-use preview mouse handler.
        /// </summary>
        private readonly Window _relativeWindow;

        /// <summary>
        /// One delegate, created in the constructor and used for every add and remove on
        /// PreviewMouseLeftButtonDown.
        /// </summary>
        private readonly MouseButtonEventHandler _startUnderMouseHelpHandler;
        /// <summary>
        /// Maps an exact runtime type to the handler that supplies a section id for elements of
        /// that type. It is per instance, unlike the shared id-to-path map.
        /// </summary>
        private readonly Dictionary<Type, EventHandler<HelpSectionEventArgs>> _sectionsEventDictionary;
    }
}
