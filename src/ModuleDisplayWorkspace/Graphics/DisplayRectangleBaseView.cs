/*
 * Rectangle-shaped widget view that turns the view model's Left, Top, Width and Height into four
 * corner points. These corners serve as the four resize handles and as the bounds for hit testing
 * and drawing. The base class recomputes them before every draw, so Contains uses the corners from
 * the last repaint. The outline is a dash-dot-dot line in the base's selection brush, visible only
 * while selected.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public abstract class DisplayRectangleBaseView : DisplayBaseView
    {
        /// <summary>
        /// The corners are stored in order 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left,
        /// with y growing downward.
        /// </summary>
        protected Point[] Points { get; set; }

        public DisplayRectangleBaseView(DisplayGraphicsBaseViewModel viewModel, DisplayEditorPresenter presenter)
            : base(viewModel, presenter)
        {
            Points = new Point[4];
        }

        protected override int HandleCount
        {
            get
            {
                return 4;
            }
        }

        protected override void ComputePoints()
        {
            // Example: Left 10, Top 20, Width 30 and Height 40 give (10,20), (40,20), (40,60) and
            // (10,60).
            Points[0] = new Point(_viewModel.Left, _viewModel.Top);
            Points[1] = new Point(_viewModel.Left + _viewModel.Width, _viewModel.Top);
            Points[2] = new Point(_viewModel.Left + _viewModel.Width, _viewModel.Top + _viewModel.Height);
            Points[3] = new Point(_viewModel.Left, _viewModel.Top + _viewModel.Height);
        }

        protected override Point GetHandle(int handleNumber)
        {
            // Handle numbers are 1-based, so handle n maps to Points[n - 1]. Any number outside 1
            // to 4 throws.
            if (1 > handleNumber || 4 < handleNumber)
            {
                throw new SystemException();
            }
            return Points[handleNumber - 1];
        }

        /// <summary>
        /// Set the cursor for the given handle.
        /// </summary>
        /// <param name="hitTest">1 top left, 
        /// 2 top right, 
        /// 3 bottom right, 
        /// 4 bottom left; any other value gives the arrow cursor.</param>
        public override void SetCursors(int hitTest)
        {
            switch (hitTest)
            {
                // Opposite corners share a diagonal cursor: top-left and bottom-right resize along
                // the NW-SE axis, and the other two along NE-SW.
                case 1:
                case 3:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case 2:
                case 4:
                    Cursor = Cursors.SizeNESW;
                    break;
                default:
                    Cursor = Cursors.Arrow;
                    break;
            }
        }

        /// <summary>
        /// Test if the point belong to the widget area.
        /// </summary>
        public override bool Contains(Point point)
        {
            // A Rect built from two opposite corners is normalized, so a negative width or height
            // still yields an area containing both points.
            RectangleGeometry rectangleGeometry = new RectangleGeometry(new Rect(Points[0], Points[2]));
            return rectangleGeometry.FillContains(point);
        }

        protected override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
            {
                throw new ArgumentNullException("drawingContext");
            }

            // The pen width of 2 / Scale matches the handle pen, and the transparent fill means
            // only the dashed outline is drawn.
            drawingContext.DrawRectangle(Brushes.Transparent, new Pen(DrawBrushDashStyle, 2.0 / _presenter.Scale)
            {
                DashStyle = DashStyles.DashDotDot
            }, new Rect(Points[0], Points[2]));
        }
    }
}
