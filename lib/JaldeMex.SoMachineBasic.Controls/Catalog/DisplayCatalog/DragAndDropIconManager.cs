using System.Windows;
using System.Windows.Documents;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog
{
    /// <summary>
    /// Shows the one picture of the device being dragged, on the adorner layer of the window.
    /// </summary>
    public class DragAndDropIconManager
    {
        private static readonly DragAndDropIconManager instance = new DragAndDropIconManager();

        /// <summary>Gets the manager.</summary>
        public static DragAndDropIconManager Instance
        {
            get { return instance; }
        }

        /// <summary>Gets the picture shown, null when none.</summary>
        public DragDropDeviceAdorner Adorner { get; private set; }

        /// <summary>Gets the layer the picture is on.</summary>
        public AdornerLayer AdornerLayer { get; private set; }

        /// <summary>Gets the element the picture's position is taken from.</summary>
        public UIElement AdornerContainer { get; private set; }

        /// <summary>
        /// Shows a picture on a layer, in place of the one shown.
        /// </summary>
        public void SetAdorner(DragDropDeviceAdorner adorner, AdornerLayer adornerLayer, UIElement container)
        {
            this.RemoveAdorner();
            if (adornerLayer != null)
            {
                adornerLayer.Add(adorner);
                this.Adorner = adorner;
                this.AdornerLayer = adornerLayer;
                this.AdornerContainer = container;
            }
        }

        /// <summary>
        /// Ends the drag: its picture goes, and so does the layer it was on.
        /// </summary>
        public void StopDrag()
        {
            this.RemoveAdorner();
            this.AdornerLayer = null;
            this.AdornerContainer = null;
        }

        /// <summary>
        /// Removes the picture shown.
        /// </summary>
        public void RemoveAdorner()
        {
            if (this.Adorner != null)
            {
                this.AdornerLayer.Remove(this.Adorner);
                this.Adorner = null;
            }
        }
    }
}
