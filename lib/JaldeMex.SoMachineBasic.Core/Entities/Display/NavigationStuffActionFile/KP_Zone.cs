using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// A zone of a page: the objects drawn in it.
    /// </summary>
    [DataContract]
    public class KP_Zone
    {
        /// <summary>Initializes a new instance of the <see cref="KP_Zone"/> class.</summary>
        public KP_Zone()
        {
            this.Objects = new List<KP_Object>();
        }

        /// <summary>Gets or sets the objects of the zone.</summary>
        [DataMember]
        public List<KP_Object> Objects { get; set; }
    }

    /// <summary>
    /// An object of a zone: its kind, its place and size, its attributes and the objects it holds.
    /// </summary>
    [DataContract]
    public class KP_Object
    {
        /// <summary>Initializes a new instance of the <see cref="KP_Object"/> class.</summary>
        public KP_Object()
        {
            this.Attributes = new List<KP_Attribute>();
            this.Objects = new List<KP_Object>();
        }

        /// <summary>Gets or sets the kind of the object (the name of its item view model).</summary>
        [DataMember]
        public string Kind { get; set; }

        [DataMember]
        public int Left { get; set; }

        [DataMember]
        public int Top { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        /// <summary>Gets or sets the attributes of the object.</summary>
        [DataMember]
        public List<KP_Attribute> Attributes { get; set; }

        /// <summary>Gets or sets the objects the object holds (a cluster, a scroll panel).</summary>
        [DataMember]
        public List<KP_Object> Objects { get; set; }
    }

    /// <summary>
    /// A named attribute of an object and the data it shows (a label, a text, a variable...).
    /// </summary>
    [DataContract]
    [KnownType(typeof(Label))]
    [KnownType(typeof(Text))]
    [KnownType(typeof(Variable))]
    public class KP_Attribute
    {
        /// <summary>Gets or sets the name of the attribute.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Gets or sets the data of the attribute.</summary>
        [DataMember]
        public DataObjectBase DataObject { get; set; }
    }
}
