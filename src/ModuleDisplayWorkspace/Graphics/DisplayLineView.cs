/*
 * Draws a horizontal or vertical line element and lets the editor select and resize it.
 * ComputePoints turns the model's box into two endpoints, which Draw, the two handles and the
 * widened hit test all use.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayLineView : DisplayBaseView
    {
        #region Computed Properties

        LineViewModel ViewModel {  get { return (LineViewModel)_viewModel; } }

        #endregion
        #region Constructors
        public DisplayLineView(LineViewModel viewModel, DisplayEditorPresenter presenter) : base(viewModel, presenter)
        {
        }
        #endregion

        #region Private Properties

        private Point StartPoint { get; set; }

        private Point EndPoint { get; set; }
        #endregion

        #region Protected Methods

        /// <summary>
        /// The line runs through the middle of its thickness: Left 10, Top 20, Width 100, Thickness
        /// 4, horizontal, gives (10, 22) to (110, 22).
        /// </summary>
        protected override void ComputePoints()
        {
            //by default orientation is Horizontal
            if (ViewModel.Orientation == LineViewModel.LineOrientation.Horizontal)
            {
                StartPoint = new Point(
                    ViewModel.Left,
                    ViewModel.Top + ViewModel.Thickness / 2d);
                EndPoint = new Point(
                    ViewModel.Left + ViewModel.Width,
                    ViewModel.Top + ViewModel.Thickness / 2d);
            }
            else
            {
                StartPoint = new Point(
                    ViewModel.Left + ViewModel.Thickness / 2d, ViewModel.Top);
                EndPoint = new Point(
                    ViewModel.Left + ViewModel.Thickness / 2d, ViewModel.Top + ViewModel.Height);
            }
        }
        #endregion

        protected override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");

            drawingContext.DrawLine(
                new Pen(DrawBrush, ViewModel.Thickness), StartPoint, EndPoint);
        }

        #region Protected methods
        /// <summary>
        /// Handle 1 is the start point and handle 2 the end point; any other number throws.
        /// </summary>
        protected override int HandleCount
        {
            get { return 2; }
        }

        protected override Point GetHandle(int handleNumber)
        {
            switch (handleNumber)
            {
                case 1:
                    return StartPoint;
                case 2:
                    return EndPoint;

            }
            throw new SystemException();
        }
#endregion

#region Public methods
        /// <summary>
        /// The cursor depends only on orientation, whichever handle was hit.
        /// </summary>
        public override void SetCursors(int hitTest)
        {
            Cursor = (ViewModel.Orientation == LineViewModel.LineOrientation.Horizontal ? Cursors.SizeWE : Cursors.SizeNS);
        }
        /// <summary>
        /// The hit band is the stroke widened by 2: thickness 4 accepts points within 3 of the
        /// line's centre.
        /// </summary>
        public override bool Contains(Point point)
        {
            var lineGeometry = new LineGeometry(StartPoint, EndPoint);
            return lineGeometry.StrokeContains(new Pen(Brushes.Black, ViewModel.Thickness + 2), point);
        }
        #endregion

    }
}
