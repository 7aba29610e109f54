/*
 * Lets mouse-wheel scrolling over a ListBox reach its parent containers when the ListBox itself
 * cannot scroll. The behavior listens for wheel events even after they are marked handled, and
 * clears the handled flag again when both scroll bars are disabled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
	public class ScrollPropagationBehavior : Behavior<ListBox>
	{
		#region Fields
		private MouseWheelEventHandler _mouseWheelHandler;
		#endregion Fields

		#region Methods
		protected override void OnAttached()
		{
			base.OnAttached();
			this._mouseWheelHandler = new MouseWheelEventHandler(OnMouseWheel);
			// The final true subscribes to already-handled events, because the ListBox's own
			// scrolling normally marks wheel events as handled.
			this.AssociatedObject.AddHandler(Mouse.MouseWheelEvent, this._mouseWheelHandler, true);
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			this.AssociatedObject.RemoveHandler(Mouse.MouseWheelEvent, this._mouseWheelHandler);
			this._mouseWheelHandler = null;
		}

		private static void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			ListBox lb = sender as ListBox;

			if (lb == null)
				return;

			if (ScrollViewer.GetVerticalScrollBarVisibility(lb) == ScrollBarVisibility.Disabled &&
				ScrollViewer.GetHorizontalScrollBarVisibility(lb) == ScrollBarVisibility.Disabled)
			{
				e.Handled = false;
			}
		}
		#endregion Methods
	}
}
