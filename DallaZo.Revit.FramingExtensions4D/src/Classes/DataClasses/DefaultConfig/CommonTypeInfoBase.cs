using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// A framing type as a configuration keeps it: its names, its unique id in the project and its
    /// section sizes.
    /// </summary>
    public class CommonTypeInfoBase
    {
        public string TypeName { get; set; } = "";
        public string TypeFamilyName { get; set; } = "";
        public string TypeUID { get; set; } = "";
        public double Width { get; set; }
        public double Depth { get; set; }

        /// <summary>
        /// The project's type the user chose instead, when the project lacks this one.
        /// </summary>
        [XmlIgnore]
        public CommonTypeInfoBase FixedByUserSelection { get; set; }
    }
}
