/*
 * Paints a half-opaque light gray strip, one ladder cell wide, down the right edge of the adorned
 * element, and sets the adorner's tooltip from EndTransitionTooltipConverter applied to its
 * DataContext.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class LadderReadOnlyColumnAdorner : Adorner
    {
        #region CTOR

        public LadderReadOnlyColumnAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // Opacity 0.5 lets the cells under the strip stay visible.
            Opacity = 0.5;
        }

        #endregion


        #region Overrides

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The strip starts one cell width in from the right. For example, a width of 600 and a
            // CellWidth of 50 give a rectangle from x=550 to 600 over the full height.
            drawingContext.DrawRectangle(Brushes.LightGray, null, new Rect(ActualWidth - Business.Controllers.SystemSettings.Ladder.LadderSettings.CellWidth, 0, Business.Controllers.SystemSettings.Ladder.LadderSettings.CellWidth, ActualHeight));

            // The tooltip is recomputed on every render, so it follows the current DataContext.
            ToolTip =
                new ModuleProgramWorkspace.ProgramEditor.Converters.EndTransitionTooltipConverter().Convert(DataContext, typeof(Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet.TransitionPouController),null,
                                                                       System.Globalization.CultureInfo.
                                                                           CurrentCulture);
        }

        #endregion
    }
}
