using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// What an event of a page or of the application does: nothing, go to a page or run a function on a variable.
    /// </summary>
    [DataContract]
    public class KP_Action
    {
        /// <summary>Gets or sets the event the action answers.</summary>
        [DataMember]
        public EventType Event { get; set; }

        /// <summary>Gets or sets the footer button the event is for (a button identifier), null for none.</summary>
        [DataMember]
        public string Button { get; set; }

        /// <summary>Gets or sets the kind of action.</summary>
        [DataMember]
        public ActionType Type { get; set; }

        /// <summary>Gets or sets the page a navigation goes to.</summary>
        [DataMember]
        public string Destination { get; set; }

        /// <summary>Gets or sets the function run.</summary>
        [DataMember]
        public FunctionType Function { get; set; }

        /// <summary>Gets or sets the variable the function works on.</summary>
        [DataMember]
        public string Variable { get; set; }

        /// <summary>Gets or sets the value of the function (SET, INCREMENT).</summary>
        [DataMember]
        public string Value { get; set; }

        /// <summary>Gets or sets the minimum of an INCREMENT.</summary>
        [DataMember]
        public string Min { get; set; }

        /// <summary>Gets or sets the maximum of an INCREMENT.</summary>
        [DataMember]
        public string Max { get; set; }
    }

    /// <summary>
    /// An alarm bit: the bit that raises the alarm and its text.
    /// </summary>
    [DataContract]
    public class KP_AlarmBit
    {
        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Text { get; set; }
    }
}
