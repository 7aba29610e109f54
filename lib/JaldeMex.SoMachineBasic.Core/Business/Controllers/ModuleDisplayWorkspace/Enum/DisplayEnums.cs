namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>The date format of the display.</summary>
    public enum DateFormat
    {
        ddmmyy,
        mmddyy,
        yymmdd
    }

    /// <summary>The time format of the display.</summary>
    public enum TimeFormat
    {
        HhMm24H,
        HhMm12H
    }

    /// <summary>The size of a text on the display.</summary>
    public enum FontSize
    {
        Small,
        Medium,
        Large
    }

    /// <summary>The buttons of the alarm page's footer.</summary>
    public enum ButtonId
    {
        BTNID_ALARMLIST,
        BTNID_DIRECTACKNOWL,
        BTNID_HELP
    }

    /// <summary>The memory objects a display variable can be, by their prefix (%M, %MW, %MD, %MF...).</summary>
    public enum MemoryType
    {
        /// <summary>An input or output bit.</summary>
        Mi,
        /// <summary>A memory bit (%M).</summary>
        Mx,
        /// <summary>A memory word (%MW).</summary>
        MW,
        /// <summary>A memory double word (%MD).</summary>
        MD,
        /// <summary>A memory float (%MF).</summary>
        MF,
        /// <summary>A memory word shown in hexadecimal.</summary>
        MH
    }

    /// <summary>What a content box shows.</summary>
    public enum ContentType
    {
        Unknown,
        Text,
        Label,
        Value,
        Variable,
        Image,
        ValueGraph
    }
}
