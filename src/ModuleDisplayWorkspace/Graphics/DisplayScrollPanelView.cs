/*
 * Draws a scroll panel in the module display editor: a rectangle split into NbDisplayedElements
 * slots, laid out left to right or top to bottom, where each slot shows the first, second and,
 * depending on the composition, third text of one item. ComputePoints adds two extra handle points
 * at the second and third element positions, and HandleCount and GetHandle expose those points
 * only when the composition uses them. Draw paints over the base rectangle: a scroll-bar mark
 * along the bottom or right edge, dashed separators between slots and element positions, and the
 * text of each visible item. The view model's Composition and Orientation choose every branch, and
 * GetHandle reads Points[4] and Points[5] as ComputePoints last left them.
 */
using System;
using System.Windows;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayScrollPanelView : DisplayRectangleBaseView
    {
        /// <summary>
        /// Casts the base field to the concrete view model; the constructor only accepts a
        /// ScrollPanelViewModel, so the cast matches the object passed in.
        /// </summary>
        private ScrollPanelViewModel ViewModel
        {
            get { return (ScrollPanelViewModel)_viewModel; }
        }

        public DisplayScrollPanelView(ScrollPanelViewModel viewModel, DisplayEditorPresenter presenter)
            : base(viewModel, presenter)
        {
            // Six slots: indexes 4 and 5 hold the extra handles for the second and third elements,
            // and the lower indexes are left to the base class.
            Points = new Point[6];
        }

        protected override void ComputePoints()
        {
            // The base points are computed first; only Points[4] and Points[5] are set here, and
            // for a composition with neither case they keep their previous values, which
            // HandleCount then keeps out of reach.
            base.ComputePoints();
            
            switch (ViewModel.Composition)
            {
                // Horizontal: the element positions are vertical offsets from Top, and the handle
                // sits halfway across the first slot. With Width 200 and NbDisplayedElements 4, x
                // is Left + 200 / 8 = Left + 25.
                case ScrollPanelViewModel.ScrollComposition.FirstSecondThields:
                    if (ViewModel.Orientation == Orientation.Horizontal)
                    {
                        Points[4] = new Point(ViewModel.Left + ViewModel.Width / (2 * ViewModel.NbDisplayedElements), ViewModel.Top + ViewModel.SecondElementPosition);
                        Points[5] = new Point(ViewModel.Left + ViewModel.Width / (2 * ViewModel.NbDisplayedElements), ViewModel.Top + ViewModel.ThirdElementPosition);
                    }
                    else
                    {
                        // Vertical: the element positions are horizontal offsets from Left, and
                        // the handle sits halfway down the first row.
                        Points[4] = new Point(ViewModel.Left + ViewModel.SecondElementPosition, ViewModel.Top + ViewModel.Height / (2 * ViewModel.NbDisplayedElements));
                        Points[5] = new Point(ViewModel.Left + ViewModel.ThirdElementPosition, ViewModel.Top + ViewModel.Height / (2 * ViewModel.NbDisplayedElements));
                    }
                    break;

                // With only two elements, Points[5] is not updated, and HandleCount of 5 keeps
                // handle 6 away from it.
                case ScrollPanelViewModel.ScrollComposition.FirstSecondColumns:
                    if (ViewModel.Orientation == Orientation.Horizontal)
                    {
                        Points[4] = new Point(ViewModel.Left + ViewModel.Width / (2 * ViewModel.NbDisplayedElements), ViewModel.Top + ViewModel.SecondElementPosition);
                    }
                    else
                    {
                        Points[4] = new Point(ViewModel.Left + ViewModel.SecondElementPosition, ViewModel.Top + ViewModel.Height / (2 * ViewModel.NbDisplayedElements));
                    }
                    break;
            }
        }

        /// <summary>Handles 5 and 6 are the starts of the second and third columns.</summary>
        protected override Point GetHandle(int handleNumber)
        {
            // Handles 5 and 6 map to Points[4] and Points[5] only when HandleCount allows them. In
            // FirstSecondColumns, HandleCount is 5, so handle 6 falls through to the base class
            // like handles 1 to 4.
            return 4 < handleNumber && handleNumber <= HandleCount ? Points[handleNumber - 1] : base.GetHandle(handleNumber);
        }

        /// <summary>
        /// Four base handles, plus one for each extra element position the composition shows.
        /// </summary>
        protected override int HandleCount
        {
            get
            {
                switch (ViewModel.Composition)
                {
                    case ScrollPanelViewModel.ScrollComposition.FirstSecondThields:
                        return 6;
                    case ScrollPanelViewModel.ScrollComposition.FirstSecondColumns:
                        return 5;
                    default:
                        return 4;
                }
            }
        }

        protected override void Draw(DrawingContext drawingContext)
        {
            // The base rectangle is drawn first so that the separators and texts below paint on
            // top of it.
            base.Draw(drawingContext);
            
            var solidPen = new Pen(DrawBrush, 2);
            // The dash pen width is divided by the presenter's Scale, so at Scale 4 it is 0.25
            // units wide. The solid pen keeps a fixed width of 2.
            var dashPen = new Pen(DrawBrush, 1d / _presenter.Scale) { DashStyle = DashStyles.DashDotDot };

            // The scroll-bar mark is skipped when either side is under 20 units, since the 5 and
            // 10 unit insets below would not fit.
            if (20 <= ViewModel.Width && 20 <= ViewModel.Height)
            {
                if (ViewModel.Orientation == Orientation.Horizontal)
                {
                    var y = ViewModel.Top + ViewModel.Height - 5;
                    var x0 = (ViewModel.Left + 0.05 * ViewModel.Width) + 5;
                    drawingContext.DrawLine(solidPen, new Point(ViewModel.Left + 0.05 * ViewModel.Width, y), new Point(ViewModel.Left + 0.95 * ViewModel.Width, y));
                    drawingContext.DrawLine(solidPen, new Point(x0, y - 4), new Point(x0, y + 4));
                    drawingContext.DrawLine(dashPen, new Point(ViewModel.Left, ViewModel.Top + ViewModel.Height - 10), new Point(ViewModel.Left + ViewModel.Width, ViewModel.Top + ViewModel.Height - 10));
                }
                else
                {
                    // Vertical bar: the same marks, turned to run down the right edge, 5 and 10
                    // units in from it.
                    var x = ViewModel.Left + ViewModel.Width - 5;
                    var y0 = (ViewModel.Top + 0.05 * ViewModel.Height) + 5;
                    drawingContext.DrawLine(solidPen, new Point(x, ViewModel.Top + 0.05 * ViewModel.Height), new Point(x, ViewModel.Top + 0.95 * ViewModel.Height));
                    drawingContext.DrawLine(solidPen, new Point(x - 4, y0), new Point(x + 4, y0));
                    drawingContext.DrawLine(dashPen, new Point(ViewModel.Left + ViewModel.Width - 10, ViewModel.Top), new Point(ViewModel.Left + ViewModel.Width - 10, ViewModel.Top + ViewModel.Height));
                }

            }
            // Draws NbDisplayedElements − 1 dashed slot dividers. With Width 300 and 3 slots, they
            // fall at Left + 100 and Left + 200, and they stop 10 units short of the edge that
            // holds the scroll strip.
            for (var i = 1; i < ViewModel.NbDisplayedElements; i++)
            {
                if (ViewModel.Orientation == Orientation.Horizontal)
                {
                    drawingContext.DrawLine(dashPen, new Point((ViewModel.Left + i * ViewModel.Width / ViewModel.NbDisplayedElements), ViewModel.Top), new Point((ViewModel.Left + i * ViewModel.Width / ViewModel.NbDisplayedElements), (ViewModel.Top + ViewModel.Height) - 10));
                }
                else
                {
                    drawingContext.DrawLine(dashPen, new Point(ViewModel.Left, (ViewModel.Top + i * ViewModel.Height / ViewModel.NbDisplayedElements)), new Point((ViewModel.Left + ViewModel.Width) - 10, (ViewModel.Top + i * ViewModel.Height / ViewModel.NbDisplayedElements)));
                }
            }
            // Only the items that fit are drawn, the smaller of ItemsCount and
            // NbDisplayedElements. With 2 items and 4 slots, two slots get text and two stay
            // empty.
            var numberOfItems = ViewModel.ItemsCount < ViewModel.NbDisplayedElements ? ViewModel.ItemsCount : ViewModel.NbDisplayedElements;
            for (var i = 0; i < numberOfItems; ++i)
            {
                if (ViewModel.Orientation == Orientation.Horizontal)
                {
                    // Every text uses the same 10-unit black typeface; only the string, the width
                    // limit and the alignment change between elements.
                    var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).FirstElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                    // Wraps the text to the slot width minus 2 units of padding on each side.
                    // Math.Abs keeps the limit non-negative when a slot is narrower than 4 units.
                    formattedText.MaxTextWidth = Math.Abs(ViewModel.Width / ViewModel.NbDisplayedElements - 4);
                    formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.FirstColumnAlignment);
                    drawingContext.DrawText(formattedText, new Point((ViewModel.Left + i * ViewModel.Width / ViewModel.NbDisplayedElements + 2), (ViewModel.Top + 2)));
                }
                else
                {
                    var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).FirstElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                    // In vertical orientation, the first text ends where the second column begins
                    // when there is one. Otherwise it runs to the right edge less the 10-unit
                    // scroll strip and 4 units of padding.
                    formattedText.MaxTextWidth = Math.Abs((ScrollPanelViewModel.ScrollComposition.FirstSecondColumns == ViewModel.Composition
                                                           || ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition)
                                                              ? ViewModel.SecondElementPosition - 4
                                                              : ViewModel.Width - 4 - 10);
                    // Each row's text is cut to the row height, so long text does not run into the
                    // next row.
                    formattedText.MaxTextHeight = _viewModel.Height / ViewModel.NbDisplayedElements;
                    formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.FirstColumnAlignment);
                    drawingContext.DrawText(formattedText, new Point((ViewModel.Left + 2), (ViewModel.Top + i * ViewModel.Height / ViewModel.NbDisplayedElements + 2)));
                }
            }
            // Second and third elements: in horizontal orientation they are rows across all slots,
            // at SecondElementPosition and ThirdElementPosition below Top. In vertical orientation
            // they are columns at those offsets from Left.
            if (ViewModel.Orientation == Orientation.Horizontal)
            {
                if (ScrollPanelViewModel.ScrollComposition.FirstSecondColumns == ViewModel.Composition
                    || ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition)
                {
                    // A dashed line across the full width marks where the second element row
                    // starts.
                    drawingContext.DrawLine(dashPen, new Point(ViewModel.Left, ViewModel.Top + ViewModel.SecondElementPosition),
                                                     new Point(ViewModel.Left + ViewModel.Width, ViewModel.Top + ViewModel.SecondElementPosition));
                    for (var i = 0; i < numberOfItems; ++i)
                    {
                        var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).SecondElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                        // Same slot-width limit as the first element, since in horizontal
                        // orientation every row shares the slot's width.
                        formattedText.MaxTextWidth = Math.Abs((ViewModel.Width / ViewModel.NbDisplayedElements - 4));
                        formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.SecondColumnAlignment);
                        drawingContext.DrawText(formattedText, new Point((ViewModel.Left + i * ViewModel.Width / ViewModel.NbDisplayedElements + 2), (ViewModel.Top + ViewModel.SecondElementPosition + 2)));
                    }
                    // The third row is drawn only in the three-element composition.
                    if (ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition)
                    {
                        drawingContext.DrawLine(dashPen, new Point(ViewModel.Left, ViewModel.Top + ViewModel.ThirdElementPosition),
                                                         new Point(ViewModel.Left + ViewModel.Width, ViewModel.Top + ViewModel.ThirdElementPosition));
                        for (var i = 0; i < numberOfItems; ++i)
                        {
                            var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).ThirdElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                            formattedText.MaxTextWidth = Math.Abs((ViewModel.Width / ViewModel.NbDisplayedElements - 4));
                            formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.ThirdColumnAlignment);
                            drawingContext.DrawText(formattedText,
                                                    new Point((ViewModel.Left + i * ViewModel.Width / ViewModel.NbDisplayedElements + 2),
                                                              (ViewModel.Top + ViewModel.ThirdElementPosition + 2)));
                        }
                    }
                }
            }
            else
            {
                if (ScrollPanelViewModel.ScrollComposition.FirstSecondColumns == ViewModel.Composition
                    || ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition)
                {
                    // A dashed line down the full height marks where the second column starts.
                    drawingContext.DrawLine(dashPen, new Point(ViewModel.Left + ViewModel.SecondElementPosition, ViewModel.Top),
                                                     new Point(ViewModel.Left + ViewModel.SecondElementPosition, ViewModel.Top + ViewModel.Height));
                    for (var i = 0; i < numberOfItems; ++i)
                    {
                        var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).SecondElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                        // The second column ends where the third begins in the three-element
                        // composition, or else at the right edge less the 10-unit scroll strip.
                        // With Width 200, SecondElementPosition 80 and two columns, the limit is
                        // 200 − 80 − 14 = 106.
                        formattedText.MaxTextWidth = Math.Abs((ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition
                                                                  ? ViewModel.ThirdElementPosition - ViewModel.SecondElementPosition - 4
                                                                  : ViewModel.Width - ViewModel.SecondElementPosition - 4 - 10));
                        formattedText.MaxTextHeight = _viewModel.Height / ViewModel.NbDisplayedElements;
                        formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.SecondColumnAlignment);
                        drawingContext.DrawText(formattedText, new Point((ViewModel.Left + ViewModel.SecondElementPosition + 2), (ViewModel.Top + i * ViewModel.Height / ViewModel.NbDisplayedElements + 2)));
                    }
                    if (ScrollPanelViewModel.ScrollComposition.FirstSecondThields == ViewModel.Composition)
                    {
                        // The third column runs from ThirdElementPosition to the right edge.
                        drawingContext.DrawLine(dashPen, new Point(ViewModel.Left + ViewModel.ThirdElementPosition, ViewModel.Top),
                                                         new Point(ViewModel.Left + ViewModel.ThirdElementPosition, ViewModel.Top + ViewModel.Height));
                        for (var i = 0; i < numberOfItems; ++i)
                        {
                            var formattedText = new FormattedText(ViewModel.ScrollPanelObject(i).ThirdElement.DisplayedText, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily("Comic Sans MS"), FontStyles.Normal, FontWeights.Black, FontStretches.Normal), 10, Brushes.Black);
                            // Width left for the third column after its offset, the 10-unit scroll
                            // strip and 4 units of padding.
                            formattedText.MaxTextWidth = Math.Abs((ViewModel.Width - ViewModel.ThirdElementPosition - 4 - 10));
                            formattedText.MaxTextHeight = _viewModel.Height / ViewModel.NbDisplayedElements;
                            formattedText.TextAlignment = AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.ThirdColumnAlignment);
                            drawingContext.DrawText(formattedText,
                                                    new Point((ViewModel.Left + ViewModel.ThirdElementPosition + 2),
                                                              (ViewModel.Top + i * ViewModel.Height / ViewModel.NbDisplayedElements + 2)));
                        }
                    }
                }
            } 
        }
    }
}
