namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// What a display tree item, page or message belongs to: an application, a page, a part of a page.
    /// </summary>
    public enum ApplicationOwnerType
    {
        None,
        AddDevice,
        Application,
        ApplicationInformation,
        ApplicationLocalRangeOwner,
        ApplicationRangeOwner,
        ButtonR1,
        ButtonR2,
        ButtonR3,
        ButtonR4,
        Common,
        Custom,
        CustomSystem,
        DiagnosisElements,
        DisplayButton,
        DisplayEditorView,
        DisplayLabel,
        DisplayNavigationButton,
        DisplayRectangleArea,
        F1,
        F2,
        Folder,
        GlobalRangeOwner,
        HmiStatus,
        IO_Folder,
        LabelString,
        Language,
        LanguagesSupportContainer,
        Machine,
        MainDisplay,
        MenuDisplayText,
        MonitoringOwner,
        Page,
        PressOwner,
        PushOwner,
        ReportTranslationViewContainer,
        ScrollPanelRangeOwner,
        SetupBasicDisplayAlarms,
        SetupBasicDisplayRoot,
        System,
        TransferStartOwner,
        TranslationReportPage,
        TranslationViewPage,
        UserLabel,

        /// <summary>The page tree's nodes under the names the editor's selection takes: the general parameters,
        /// the display's messages, the languages and one language's texts.</summary>
        LogicalOwner = Application,
        UnknowOwner = MainDisplay,
        UserLabelEditor = LanguagesSupportContainer,
        UserLabelCSVImport = Language,

        /// <summary>A page's node in the page tree, under the names the files use (the factories' page nodes,
        /// the rename of a user page, the page's properties, a page's messages).</summary>
        UserPage = Page,
        PageRangeOwner = Page,
        ProjectPage = Page,
        DisplayPage = Page,
        DisplayMenu = Page,
        Diagnosis = Page,
        AddElementString = Page,
        DisplayPage_SectionNode = Page,

        /// <summary>The footer buttons R2 to R4 as the page tree's factories name them, each a page's R2, R3, R4
        /// in the order the factories place them (the monitor and bar graph pages' trend, registers and animations).</summary>
        R2Button = ButtonR2,
        MenuDisplayDownButton = ButtonR2,
        DiagnosisButtonDetail = ButtonR2,
        TrendString = ButtonR2,
        DataPoints_Folder_SectionNode = ButtonR2,
        AlarmHistoryButton = ButtonR2,
        R3Button = ButtonR3,
        MenuDisplayEnterButton = ButtonR3,
        DiagnosisButtonTable = ButtonR3,
        Output_Folder_SectionNode = ButtonR3,
        AlarmCurrentButton = ButtonR3,
        RegistersString = ButtonR3,
        R4Button = ButtonR4,
        MenuDisplayCancelButton = ButtonR4,
        DiagnosisButtonActive = ButtonR4,
        Input_Folder_SectionNode = ButtonR4,
        DisplaysString = ButtonR4,

        /// <summary>The setup application (the display's fixed setup pages), under the names the files use.</summary>
        SETUP_APP,
        SetupApp = SETUP_APP,
        SetupAppication = SETUP_APP,
        Setup = SETUP_APP,

        /// <summary>The operating application (the pages the user makes), under the names the files use.</summary>
        OPERATING_APP,
        Operating = OPERATING_APP,
        OperatingDisplayPage = OPERATING_APP,
        OperatorApplication = OPERATING_APP,
        Display = OPERATING_APP
    }
}
