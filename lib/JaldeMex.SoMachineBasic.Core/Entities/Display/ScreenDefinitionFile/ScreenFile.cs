using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// The screen definition file of the display: the screens written from the pages, by page name.
    /// </summary>
    [DataContract]
    public class ScreenFile
    {
        /// <summary>Initializes a new instance of the <see cref="ScreenFile"/> class, empty.</summary>
        public ScreenFile()
        {
            this.Screens = new Dictionary<string, int>();
        }

        /// <summary>Gets or sets the screens written: the page name and the page number.</summary>
        [DataMember]
        public Dictionary<string, int> Screens { get; set; }
    }

    /// <summary>
    /// The data an attribute of a screen object shows.
    /// </summary>
    [DataContract]
    public abstract class DataObjectBase
    {
    }

    /// <summary>
    /// A user label, shown in the language the display runs.
    /// </summary>
    [DataContract]
    public class Label : DataObjectBase
    {
        /// <summary>Gets or sets the key of the label.</summary>
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// A fixed text.
    /// </summary>
    [DataContract]
    public class Text : DataObjectBase
    {
        /// <summary>Gets or sets the text.</summary>
        [DataMember]
        public string TextValue { get; set; }
    }

    /// <summary>
    /// A variable of the controller (an address or a symbol).
    /// </summary>
    [DataContract]
    public class Variable : DataObjectBase
    {
        /// <summary>Gets or sets the address or symbol.</summary>
        [DataMember]
        public string Address { get; set; }
    }
}
