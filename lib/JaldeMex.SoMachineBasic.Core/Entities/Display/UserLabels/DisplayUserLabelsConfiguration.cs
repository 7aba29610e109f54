using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels
{
    /// <summary>
    /// The user labels of the project's display application: its languages and its labels with
    /// their translations.
    /// </summary>
    public class DisplayUserLabelsConfiguration
    {
        /// <summary>
        /// Initializes a new instance with every supported language, named after its code, none
        /// of them activated.
        /// </summary>
        public DisplayUserLabelsConfiguration()
        {
            this.Languages = Enum.GetValues(typeof(UserLabelLanguageCode)).Cast<UserLabelLanguageCode>()
                .Select(code => new UserLabelLanguage { Code = code, Name = code.ToString() }).ToList();
            this.Labels = new List<UserLabel>();
        }

        /// <summary>Gets the languages.</summary>
        public List<UserLabelLanguage> Languages { get; private set; }

        /// <summary>Gets the labels.</summary>
        public List<UserLabel> Labels { get; private set; }

        /// <summary>
        /// Finds the label of a key, or null.
        /// </summary>
        public UserLabel FindLabel(string key)
        {
            return this.Labels.FirstOrDefault(label => label.Key == key);
        }

        /// <summary>
        /// Adds a label; a key that is empty or already used is refused.
        /// </summary>
        /// <returns>The label added, or null when the key is refused.</returns>
        public UserLabel AddLabel(string key)
        {
            if (string.IsNullOrWhiteSpace(key) || this.FindLabel(key) != null)
            {
                return null;
            }

            var label = new UserLabel { Key = key };
            this.Labels.Add(label);
            return label;
        }
    }
}
