using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// A page of the display application as kept in the project: its template, its zones (zone 0 the page's
    /// items, zone 1 its footer buttons) and the actions of its events.
    /// </summary>
    [DataContract]
    public class KP_Page
    {
        /// <summary>Initializes a new instance of the <see cref="KP_Page"/> class.</summary>
        public KP_Page()
        {
            this.Zones = new List<KP_Zone>();
            this.Events = new List<KP_Action>();
        }

        /// <summary>Gets or sets the identifier of the page.</summary>
        [DataMember]
        public Guid PageGuid { get; set; }

        /// <summary>Gets or sets the name of the page.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Gets or sets the number of the page in its application.</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>Gets or sets the template the page is made from.</summary>
        [DataMember]
        public TemplateType TemplateId { get; set; }

        /// <summary>Gets or sets the name of the application the page belongs to.</summary>
        [DataMember]
        public string ApplicationOwner { get; set; }

        /// <summary>Gets or sets the title of the page.</summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>Gets or sets the help text of the page.</summary>
        [DataMember]
        public string HelpText { get; set; }

        /// <summary>Gets or sets the password of the page (0: none).</summary>
        [DataMember]
        public int Password { get; set; }

        /// <summary>Gets or sets a value indicating whether the password protects the page.</summary>
        [DataMember]
        public bool IsPasswordProtected { get; set; }

        /// <summary>Gets or sets a value indicating whether the page can't be edited.</summary>
        [DataMember]
        public bool IsReadOnly { get; set; }

        /// <summary>Gets or sets the zones of the page.</summary>
        [DataMember]
        public List<KP_Zone> Zones { get; set; }

        /// <summary>Gets or sets the actions of the page's events.</summary>
        [DataMember]
        public List<KP_Action> Events { get; set; }
    }
}
