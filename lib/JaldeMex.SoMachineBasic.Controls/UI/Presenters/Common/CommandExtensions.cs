using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    /// <summary>
    /// Commands asked without a parameter.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>
        /// Tells whether a command can run without a parameter.
        /// </summary>
        public static bool CanExecute(this ICommand command)
        {
            return command.CanExecute(null);
        }
    }
}
