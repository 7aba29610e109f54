using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// A language of the display application's user labels: its code, the name shown in the page
    /// list and whether the application carries it.
    /// </summary>
    public class UserLabelLanguage
    {
        /// <summary>Gets or sets the language code.</summary>
        public UserLabelLanguageCode Code { get; set; }

        /// <summary>Gets or sets the name shown for the language.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets a value indicating whether the application carries the language.</summary>
        public bool IsActivated { get; set; }
    }
}
