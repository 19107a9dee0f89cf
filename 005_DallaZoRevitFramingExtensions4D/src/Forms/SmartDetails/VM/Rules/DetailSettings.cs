using System.Xml.Serialization;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// The detail family type a rule inserts.
    /// </summary>
    public class DetailSettings
    {
        public bool InsertDetails { get; set; } = true;

        /// <summary>
        /// The family type's unique id, which stays the same across sessions.
        /// </summary>
        public string FamilySymboUID { get; set; } = string.Empty;

        /// <summary>
        /// The family type's id in the open document, worked out from FamilySymboUID (-1 until
        /// then), so it is not saved.
        /// </summary>
        [XmlIgnore]
        public int FamilySymbolID { get; set; } = -1;
    }
}
