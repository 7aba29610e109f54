/*
 * Hosts the display editor's element views as its own visual children and turns mouse input into
 * selection, move and resize requests on the presenter. The presenter comes from DataContext;
 * whenever it or its element list changes, every view is disposed and rebuilt from the selected
 * page through DisplayElementViewFactory, then redrawn. With the selection tool, a left press hit
 * tests the views, selects one, brings it to the front and starts a move or resize that
 * OnMouseMove drives until the button is released, focus is lost or the mouse re-enters unpressed.
 * Other tools forward the click point to the presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayEditorCanvas : Canvas
    {
        /// <summary>
        /// State of the drag started by a left press; OnMouseMove acts only on Move or Resize.
        /// </summary>
        private enum MouseAction
        {
            None,
            Move,
            Resize
        }

        #region Private Fields

        private DisplayEditorPresenter _presenter;

        /// <summary>
        /// Child views in drawing order: later entries are drawn on top and are hit tested first
        /// when the selection is not hit.
        /// </summary>
        private VisualCollection _displayObjects;

        private MouseAction _action;

        /// <summary>
        /// Handle number from the hit test that started a resize, passed back to the presenter on
        /// every move.
        /// </summary>
        private int _selectedHandle;

        /// <summary>
        /// Canvas point the current move is measured from; it is advanced only by whole pixels.
        /// </summary>
        private Point _lastPosition;
        #endregion

        #region Constructors
        public DisplayEditorCanvas()
        {
            _displayObjects = new VisualCollection(this);
            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Moves the list change subscription from the old presenter to the new one so a replaced
        /// presenter no longer triggers reloads, then rebuilds the views. A DataContext that is not
        /// a DisplayEditorPresenter leaves the canvas empty.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if(_presenter != null)
            {
                _presenter.ViewModelListChanged -= OnViewModelListChanged;
            }
            _presenter = DataContext as DisplayEditorPresenter;

            if(_presenter != null)
            {
                _presenter.ViewModelListChanged += OnViewModelListChanged;
            }

            ReloadViews();
        }

        private void OnViewModelListChanged(object sender, EventArgs e)
        {
            ReloadViews();
        }

        /// <summary>
        /// Disposes views that need it before clearing, then adds views for each page element in
        /// element order; a cluster element contributes its own view and its children's. The
        /// factory returns null for invisible or unlisted elements, and those add nothing.
        /// </summary>
        private void ReloadViews()
        {
            foreach (Visual visual in _displayObjects)
            {
                if (visual is IDisposable)
                {
                    (visual as IDisposable).Dispose();
                }                
            }
            _displayObjects.Clear();
            
            if(_presenter != null && _presenter.SelectedPage != null)
            { 
                for(var i = 0; _presenter.SelectedPage.CountElements > i;  i++  )
                {
                    var views = DisplayElementViewFactory.GetViews(_presenter.SelectedPage.Element(i), _presenter);
                    if(views != null && views.Count > 0)
                    {
                        foreach(var view in views)
                        {
                            _displayObjects.Add(view);
                        }
                    }
                }
            }
            Draw();
        }

        /// <summary>
        /// Asks each view to redraw itself; every entry is added from the factory as a
        /// DisplayBaseView, which the loop's cast relies on.
        /// </summary>
        public void Draw()
        {
            foreach (DisplayBaseView visual in _displayObjects)
            {
                visual.RefreshDrawing();
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// These overrides expose the collection to WPF so the views are rendered and hit tested as
        /// children of the canvas.
        /// </summary>
        protected override int VisualChildrenCount { get { return _displayObjects.Count; } }

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _displayObjects.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return _displayObjects[index];
        }
        /// <summary>
        /// Without a presenter or selected page the press goes straight to the base class.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (_presenter == null || _presenter.SelectedPage == null)
            {
                base.OnMouseDown(e);
                return;
            }

            if(e.ChangedButton == MouseButton.Left)
            {
                if(_presenter.SelectedToolType == ToolsType.Selection)
                {
                    _action = MouseAction.None;
                    DisplayBaseView currentItem = null;


                    var pos = e.GetPosition(this);
                    // Hit results: negative misses, 0 is the element body (move), and a positive
                    // value is a handle number (resize).
                    var hitResult = -1;

                    // First check whether the current selection is hit
                    if (_presenter.SelectedElement != null && _displayObjects.Contains(_presenter.SelectedElement))
                    {
                        hitResult = _presenter.SelectedElement.MakeHitTest(pos);
                        if (0 <= hitResult)
                        {
                            // With Ctrl pressed, pick the first selectable element under the cursor
                            // instead of keeping the current selection.
                            var ctrlKey = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                            if (ctrlKey)
                            {
                                // With Ctrl held the scan runs from the bottom of the drawing
                                // order, so it can reach an element lying under the current
                                // selection.
                                for(var i = 0; _displayObjects.Count-1 >= i; i++)
                                {
                                    var displayObject = (DisplayBaseView)_displayObjects[i];
                                    if(displayObject.IsSelectable && displayObject != null)
                                    {
                                        var ht = displayObject.MakeHitTest(pos);
                                        if (0 <= ht)
                                        {
                                            currentItem = displayObject as DisplayBaseView;
                                            hitResult = ht;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                currentItem = _presenter.SelectedElement as DisplayBaseView;
                            }
                        }
                    }

                    // If currentItem hasn't been assigned yet, the current selection was not hit,
                    // so all elements of the canvas are checked.
                    if (currentItem == null)
                    {
                        // Scans from the topmost view down so the element drawn on top wins.
                        for (int i = _displayObjects.Count - 1; 0 <= i ; i--)
                        {
                            DisplayBaseView displayObject = (DisplayBaseView)_displayObjects[i % _displayObjects.Count];
                            // Skip non-selectable elements
                            if(displayObject.IsSelectable && displayObject != null)
                            {
                                int ht = displayObject.MakeHitTest(pos);
                                if (0 <= ht)
                                {
                                    currentItem = displayObject;
                                    hitResult = ht;
                                    break;
                                }
                            }
                        }
                    }

                    if (currentItem != null && _displayObjects.Contains(currentItem))
                    {
                        _presenter.SelectObject(currentItem);

                        // Removing and re-adding the view puts it at the end of the collection,
                        // which draws it above all others.
                        _displayObjects.Remove(currentItem);
                        _displayObjects.Add(currentItem);

                        _lastPosition = pos;
                        if (0 == hitResult)
                        {
                            _action =MouseAction.Move;
                            Cursor = Cursors.Hand;
                        }
                        else if (0 < hitResult)
                        {
                            _action = MouseAction.Resize;
                            // The resize cursor is taken from the view, which sets it for the
                            // handle that was hit.
                            Cursor = currentItem.Cursor;
                            _selectedHandle = hitResult;
                        }
                    }
                    else
                    {
                        // A miss clears the selection and shows the page's own properties.
                        _presenter.SelectObject(null);
                        _presenter.SelectedProperties = _presenter.SelectedPage;
                    }
                }
                else
                {
                    var pos = e.GetPosition(this);
                    // For other tools the presenter gets the click point truncated to whole
                    // pixels.
                    _presenter.Click((int)pos.X, (int)pos.Y);
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_presenter == null || _presenter.SelectedPage == null)
            {
                base.OnMouseMove(e);
                return;
            }

            var pos = new Point();
            if (MouseAction.Move == _action)
            {
                pos = e.GetPosition(this);
                // Deltas are truncated and the last position moves by the same whole amount, so
                // fractions carry over: going from X 10.0 to 12.7 moves by 2 and leaves X at 12.0,
                // and a later 13.4 moves by 1 more.
                int deltaX = (int)(pos.X - _lastPosition.X);
                int deltaY = (int)(pos.Y - _lastPosition.Y);
                _presenter.MoveObject(deltaX, deltaY);

                if (0 != deltaX)
                {
                    _lastPosition.X += deltaX;
                }

                if (0 != deltaY)
                {
                    _lastPosition.Y += deltaY;
                }
            }
            else if (MouseAction.Resize == _action)
            {
                pos = e.GetPosition(this);
                // Resize sends the absolute pointer position and the handle, not a delta.
                _presenter.ResizeObject((int)pos.X, (int)pos.Y, _selectedHandle);
            }

            base.OnMouseMove(e);
        }
        /// <summary>
        /// Releasing the button, or losing focus below, ends any drag and restores the arrow
        /// cursor.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            _action = MouseAction.None;
            Cursor = Cursors.Arrow;
            base.OnMouseUp(e);
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            _action = MouseAction.None;
            Cursor = Cursors.Arrow;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// If the button was released outside the canvas, this canvas may have had no mouse up, so
        /// the drag is dropped on re-entry; a still-pressed button keeps it going.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released)
            {
                _action = MouseAction.None;
                Cursor = Cursors.Arrow;
            }

            base.OnMouseEnter(e);
        }

        #endregion
    }
}
