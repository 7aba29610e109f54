namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// The template a display page is built from. A template kind goes by several names in the files, which
    /// share one value; the first of each kind is the name of its icon in the page tree (<c>DisplayIcon_Menu</c>...).
    /// </summary>
    public enum TemplateType
    {
        EmptyPage,
        EmptyTemplate,

        /// <summary>The menu: the editor's <c>MenuTemplate</c>, the tree factory's <c>PopupMenu</c>.</summary>
        Menu,
        PopupMenu = Menu,
        MenuTemplate = Menu,

        /// <summary>The monitor.</summary>
        Monitor,
        MonitorTemplate = Monitor,

        /// <summary>The control table: the editor's <c>CtrlTableTemplate</c>, the tree factory's <c>ControlTable</c>,
        /// the M6 pages' <c>TypeCurTableWithAckn</c> (a <c>CtrlTableTemplate</c> there).</summary>
        CtrlTable,
        ControlTable = CtrlTable,
        CtrlTableTemplate = CtrlTable,
        TypeCurTableWithAckn = CtrlTable,

        /// <summary>The one-variable control table: the editor adds a <c>VarWatchlistTemplate</c>'s items as
        /// its items, the template converter names <c>DoubleControlTable</c> by its text.</summary>
        ControlTableMono,
        VarWatchlistTemplate = ControlTableMono,
        DoubleControlTable = ControlTableMono,

        /// <summary>The bar graph.</summary>
        BarGraph,

        /// <summary>The double bar graph: the tree factory's <c>FlowMeterPage</c>, the items grid's
        /// <c>TwoTrendHist</c> (its double graph template).</summary>
        DoubleBarGraph,
        FlowMeterPage = DoubleBarGraph,
        TwoTrendHist = DoubleBarGraph,

        /// <summary>The VU meter: the tree factory's <c>VURoundable</c>.</summary>
        VuMeter,
        Vumeter = VuMeter,
        VURoundable = VuMeter,

        /// <summary>The alarm page of the setup application: the tree factory's <c>AlarmView</c>, the items
        /// grid's <c>AlarmVizu</c>, the M6 pages' <c>TypeCurrentPage</c> (the alarm list page).</summary>
        AlarmVizuPage,
        AlarmView = AlarmVizuPage,
        AlarmViewer = AlarmVizuPage,
        AlarmVizu = AlarmVizuPage,
        TypeCurrentPage = AlarmVizuPage,

        /// <summary>The template selector's items, each one of the seven templates a user page is made from; no
        /// file names their template: a choice (the two items offered from the advanced level on are the graphs).</summary>
        Base_Monochrome = ControlTableMono,
        Base_V3020 = Menu,
        Base_V3020Simulator = Monitor,
        Base_V5010 = CtrlTable,
        Base_V6010 = BarGraph,
        Base_V7020 = VuMeter,
        Base_V7020_Landscape = DoubleBarGraph,

        UnknownCtrlTable = AlarmVizuPage + 1,
        TrendHist,
        Curve,
        HomePage,
        TypeCurPageWithMimic,
        TypeCurrentTable,
        TypeDataLogTable,
        TypeEditWithCV,
        TypeEditWithEmbeddedSchema,
        TypePresetScreen,
        Z5PAGE_BarGraph,
        Z5PAGE_Graphic,
        Z5PAGE_Mix,
        Z5PAGE_Numeric
    }
}
