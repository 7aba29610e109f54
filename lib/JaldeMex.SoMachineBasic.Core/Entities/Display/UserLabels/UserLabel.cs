using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// A user label: the key that the display items show, and its text in each language.
    /// </summary>
    public class UserLabel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserLabel"/> class.
        /// </summary>
        public UserLabel()
        {
            this.Translations = new Dictionary<UserLabelLanguageCode, string>();
        }

        /// <summary>Gets or sets the key of the label.</summary>
        public string Key { get; set; }

        /// <summary>Gets the text of the label per language.</summary>
        public Dictionary<UserLabelLanguageCode, string> Translations { get; private set; }
    }
}
