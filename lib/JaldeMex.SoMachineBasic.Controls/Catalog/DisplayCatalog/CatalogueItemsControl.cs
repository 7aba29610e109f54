using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog
{
    /// <summary>
    /// A list of catalog devices: dragging one gives its reference to the view it is dropped on;
    /// Enter or a double click gives it to the views that take catalog items.
    /// </summary>
    public class CatalogueItemsControl : ListBox
    {
        /// <inheritdoc />
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var device = this.SelectedItem as Device;
            if (e.LeftButton == MouseButtonState.Pressed && device != null)
            {
                DragDrop.DoDragDrop(this, new DraggedObject<string>(device.Reference), DragDropEffects.Copy);
            }
        }

        /// <inheritdoc />
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            this.Choose();
        }

        /// <inheritdoc />
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Enter)
            {
                this.Choose();
            }
        }

        private void Choose()
        {
            var device = this.SelectedItem as Device;
            if (device != null)
            {
                DragableFromCatalogueUserControl.StartKeyBoardDrag(device.Reference);
            }
        }
    }
}
