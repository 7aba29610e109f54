namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// An item of a virtualizing grid that is on screen, and the part of it shown (offsets within the item).
    /// </summary>
    public class VisibleGridItem
    {
        public VisibleGridItem(object dataItem, double startOffset, double endOffset)
        {
            this.DataItem = dataItem;
            this.StartOffset = startOffset;
            this.EndOffset = endOffset;
        }

        public object DataItem { get; private set; }

        public double StartOffset { get; private set; }

        public double EndOffset { get; private set; }
    }
}
