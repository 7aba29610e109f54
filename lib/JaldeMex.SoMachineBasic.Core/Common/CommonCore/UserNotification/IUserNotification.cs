namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// A view that shows messages and asks questions.
    /// </summary>
    public interface IUserNotification
    {
        /// <summary>
        /// Shows a message.
        /// </summary>
        void Display(string message, string title, InformationLevel level);

        /// <summary>
        /// Asks a question and returns the answer chosen among the possible ones.
        /// </summary>
        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);
    }
}
