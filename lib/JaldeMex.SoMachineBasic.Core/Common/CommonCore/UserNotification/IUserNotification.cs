using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// A view that shows messages and asks questions (the question of <see cref="ICommonView"/>, which it must ask).
    /// </summary>
    public interface IUserNotification : ICommonView
    {
        /// <summary>
        /// Shows a message.
        /// </summary>
        void Display(string message, string title, InformationLevel level);

        /// <summary>
        /// Asks a question and returns the answer chosen among the possible ones.
        /// </summary>
        new QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);
    }
}
