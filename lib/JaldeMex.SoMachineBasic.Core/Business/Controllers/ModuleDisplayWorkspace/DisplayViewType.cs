namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The view that the display editor shows for the item selected in the page list or on the canvas.
    /// </summary>
    public enum DisplayViewType
    {
        None,
        DisplayViewNothing,
        DisplayViewApplication,
        DisplayViewGenerParam,
        DisplayViewPage,
        DisplayViewEvent,
        DisplayViewScrollPanel,
        DisplayViewUserLabelsList,
        DisplayViewUserLabelsCSV,
        MultiPageProperties,
        ItemProperties,
        OnlyOneEventProperties,
        PageProperties,
        ErrorProperties,
        MainUserLabels,
        SpecificUserLabels
    }
}
