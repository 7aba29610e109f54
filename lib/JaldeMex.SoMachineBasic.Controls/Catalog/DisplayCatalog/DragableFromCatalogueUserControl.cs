using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog
{
    /// <summary>
    /// A view that catalog items are dropped on. Besides the mouse drop, an item chosen in the
    /// catalog from the keyboard (or by a double click) reaches every such view shown, through
    /// <see cref="KeyBoardDragStartEvent"/>.
    /// </summary>
    public class DragableFromCatalogueUserControl : UserControl
    {
        private static readonly List<DragableFromCatalogueUserControl> Shown = new List<DragableFromCatalogueUserControl>();

        /// <summary>
        /// Occurs when a catalog item is chosen without the mouse; the item is its reference.
        /// </summary>
        public event EventHandler<EventArgs<string>> KeyBoardDragStartEvent;

        /// <summary>
        /// Gets the size of the drag image and its offset from the mouse.
        /// </summary>
        protected Rect DragImageBounds { get; private set; }

        /// <summary>
        /// Starts taking catalog items: sets the drag image bounds and follows whether the view is shown.
        /// </summary>
        protected void InitializeDragAndDrop(double width, double height, double offsetX, double offsetY)
        {
            this.DragImageBounds = new Rect(offsetX, offsetY, width, height);
            // WPF may raise Loaded again with no Unloaded between (a tab shown the first time): the view is listed once.
            this.Loaded += (sender, e) =>
            {
                if (!Shown.Contains(this))
                {
                    Shown.Add(this);
                }
            };
            this.Unloaded += (sender, e) => Shown.Remove(this);
        }

        /// <summary>
        /// Moves the picture of the dragged device with the mouse.
        /// </summary>
        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            base.OnPreviewDragOver(e);
            var manager = DragAndDropIconManager.Instance;
            if (manager.Adorner != null)
            {
                var position = e.GetPosition(manager.AdornerContainer);
                manager.Adorner.UpdatePosition(new Point(position.X + this.DragImageBounds.X, position.Y + this.DragImageBounds.Y));
            }
        }

        /// <summary>
        /// Gives a catalog item chosen without the mouse to the views shown.
        /// </summary>
        /// <param name="reference">The item's reference.</param>
        public static void StartKeyBoardDrag(string reference)
        {
            foreach (var view in Shown.ToArray())
            {
                var handler = view.KeyBoardDragStartEvent;
                if (handler != null)
                {
                    handler(view, new EventArgs<string>(reference));
                }
            }
        }
    }
}
