using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// What every view offers its controller. The question and the drawing and instruction-list
    /// members are those of the program editor's views (the rung view draws the links of its ladder
    /// and holds its IL lines); a view that shows no ladder keeps their defaults: it asks nothing and
    /// gives the question's safe answer, and it has no link to draw and no IL line.
    /// </summary>
    public interface ICommonView
    {
        /// <summary>
        /// Shows the report messages.
        /// </summary>
        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);

        /// <summary>
        /// Asks a question (message and title are resource keys) and returns the answer chosen
        /// among the possible ones; without a dialog: cancel where it is offered, else no.
        /// </summary>
        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            return (possibleResponses & QuestionResponses.Cancel) != 0 ? QuestionResponses.Cancel : QuestionResponses.No;
        }

        /// <summary>
        /// Gets whether a link is being drawn.
        /// </summary>
        bool IsDrawing
        {
            get { return false; }
        }

        /// <summary>
        /// Starts drawing a link from the current cell.
        /// </summary>
        void StartDrawing()
        {
            // A view without a ladder has no cell to draw from.
        }

        /// <summary>
        /// Draws the link being drawn one cell further in a direction.
        /// </summary>
        void DrawInDirection(DrawingDirection direction)
        {
            // A view without a ladder draws no link.
        }

        /// <summary>
        /// Ends the link being drawn and keeps it.
        /// </summary>
        void StopDrawing()
        {
            // A view without a ladder has no link to keep.
        }

        /// <summary>
        /// Drops the link being drawn; true when there was one.
        /// </summary>
        bool CancelDrawing()
        {
            return false;
        }

        /// <summary>
        /// Drops the element being dragged.
        /// </summary>
        void CancelDragging()
        {
            // A view without a ladder drags no element.
        }

        /// <summary>
        /// Gets the caret position in the IL line being edited (the event's source), -1 when the
        /// source is not an IL line's text.
        /// </summary>
        int GetInstructionLineCarretPosition(object source)
        {
            return -1;
        }

        /// <summary>
        /// Gets the IL line an element of the view (the event's source) shows, or null.
        /// </summary>
        InstructionLineViewModel GetInstructionLineViewModel(object source)
        {
            return null;
        }

        /// <summary>
        /// Shows the cross references of the operand of the selected IL line.
        /// </summary>
        void ShowCrossRefFromIl()
        {
            // A view without an IL editor has no selected line.
        }
    }
}
