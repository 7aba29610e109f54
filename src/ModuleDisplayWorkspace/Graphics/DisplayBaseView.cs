/*
 * Base visual for a widget drawn on the display editor canvas. It renders through RenderOpen and
 * repaints whenever its view model raises Changed or the presenter reports a scale change.
 * Subclasses supply the geometry (ComputePoints, Draw), the resize handles (HandleCount,
 * GetHandle) and hit testing (Contains, SetCursors). This class runs them in order: it computes
 * points before drawing and overlays handles when selected. Handle sizes and pen widths are
 * divided by the presenter's scale.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public abstract class DisplayBaseView : DrawingVisual, IDisposable
    {
        /// <summary>
        /// Half the side of a handle before scaling; a handle rectangle is twice this wide.
        /// </summary>
        protected const double _handleSize = 4;
        protected bool _isSelected;
        protected DisplayGraphicsBaseViewModel _viewModel;
        protected DisplayEditorPresenter _presenter;

        /// <summary>
        /// Both arguments must be non-null because their events are subscribed at once. Those
        /// subscriptions keep this visual referenced by the view model and presenter until Dispose.
        /// </summary>
        public DisplayBaseView(DisplayGraphicsBaseViewModel viewModel, DisplayEditorPresenter presenter)
        {
            _viewModel = viewModel;
            _viewModel.Changed += ViewModelChanged;
            _presenter = presenter;
            _presenter.PropertyChanged += PresenterPropertyChanged;
        }

        protected abstract void Draw(DrawingContext drawingContext);
        protected abstract void ComputePoints();
        protected abstract int HandleCount { get; }
        protected abstract Point GetHandle(int handleNumber);
        public abstract bool Contains(Point point);
        public abstract void SetCursors(int hitTest);

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Repaints at once so the selection colours and handles appear or disappear, even
                // when the value is unchanged.
                _isSelected = value;
                RefreshDrawing();
            }
        }

        public DisplayGraphicsBaseViewModel ViewModel
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// Gets if this widget is selectable with the mouse in the editor.
        /// </summary>
        public bool IsSelectable
        {
            get
            {
                return _viewModel != null
                    && _viewModel.IsSelectableInEditor;
            }
        }

        private void PresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the scale change triggers a repaint, since handle size and pen widths depend on
            // it; other presenter properties are ignored.
            if (e != null
                && DisplayEditorPresenter.ScalePropertyName == e.PropertyName)
            {
                RefreshDrawing();
            }
        }

        public void ViewModelChanged(object sender, EventArgs args)
        {
            RefreshDrawing();
        }

        /// <summary>
        /// ComputePoints must refresh the subclass's cached geometry before Draw and GetHandle use
        /// it. This overload draws into a context the caller supplies.
        /// </summary>
        public void RefreshDrawing(DrawingContext drawingContext)
        {
            ComputePoints();
            Draw(drawingContext);
            if (IsSelected)
            {
                DrawHandles(drawingContext);
            }
        }

        public void RefreshDrawing()
        {
            // RenderOpen replaces the visual's previous content, and Close commits the new
            // drawing, so it must come after all drawing.
            DrawingContext drawingContext = RenderOpen();
            RefreshDrawing(drawingContext);
            drawingContext.Close();
        }

        protected virtual double HandleSize
        {
            get
            {
                // Example: at Scale 2, the half-size is 4 / 2 = 2, so handles shrink in drawing
                // units as the scale grows.
                return _handleSize / _presenter.Scale;
            }
        }

        protected Rect GetHandleRectangle(Point point)
        {
            double handleSize = HandleSize;
            // The rectangle is centred on the point. A point at (10, 10) with half-size 4 gives a
            // rectangle from (6, 6) to (14, 14).
            return new Rect(
                point.X - handleSize,
                point.Y - handleSize,
                2 * handleSize,
                2 * handleSize);
        }

        private void DrawHandles(DrawingContext drawingContext)
        {
            // Handles are numbered from 1 to HandleCount, matching GetHandle and the values
            // MakeHitTest returns; 0 stands for the widget body.
            for (int handleNumber = 1; handleNumber <= HandleCount; handleNumber++)
            {
                DrawHandle(drawingContext, GetHandle(handleNumber));
            }
        }

        private void DrawHandle(DrawingContext drawingContext, Point point)
        {
            Rect rectangle = GetHandleRectangle(point);
            // The transparent fill leaves only the outline. The pen width is divided by scale,
            // like the handle size.
            drawingContext.DrawRectangle(Brushes.Transparent, new Pen(Brushes.ForestGreen, 2.0 / _presenter.Scale), rectangle);
        }

        /// <summary>
        /// Detect if the point is inside a selection or handle.
        /// </summary>
        /// <param name="point">The point to test.</param>
        /// <returns> Return 0 if inside the widget,
        /// Return handlerNumber if inside an handle
        /// or -1 if outside.
        /// </returns>
        public virtual int MakeHitTest(Point point)
        {
            // Handles are tested only while selected and before the body. A click on a handle
            // overlapping the widget therefore returns the handle number, and the first matching
            // handle wins.
            if (IsSelected)
            {
                for (int handleNumber = 1; handleNumber <= HandleCount; handleNumber++)
                {
                    if (GetHandleRectangle(GetHandle(handleNumber)).Contains(point))
                    {
                        SetCursors(handleNumber);
                        return handleNumber;
                    }
                }
            }

            if (Contains(point))
            {
                Cursor = Cursors.Hand;
                return 0;
            }

            Cursor = Cursors.Arrow;
            return -1;
        }

        protected Brush DrawBrush
        {
            get
            {
                if (IsSelected)
                {
                    return Brushes.Red;
                }
                else
                {
                    return Brushes.Black;
                }
            }
        }

        /// <summary>
        /// Unlike DrawBrush, an unselected widget gets a transparent brush, so outlines drawn with
        /// it are invisible until selection.
        /// </summary>
        protected Brush DrawBrushDashStyle
        {
            get
            {
                if (IsSelected)
                {
                    return Brushes.Red;
                }
                return Brushes.Transparent;
            }
        }

        public virtual Cursor Cursor { get; protected set; }

        public void Dispose()
        {
            // Unsubscribing releases the references the view model and presenter hold to this
            // visual; after this, their changes no longer repaint it.
            _viewModel.Changed -= ViewModelChanged;
            _presenter.PropertyChanged -= PresenterPropertyChanged;
        }
    }
}
