using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// The detail family type a rule inserts.
    /// </summary>
    public class DetailSettings
    {
        /// <summary>
        /// The document the running command works on; the commands set it before they read rules.
        /// </summary>
        public static Document doc;

        /// <summary>
        /// The running command's transaction, in which details are inserted.
        /// </summary>
        public static Transaction SmartDetailsTransaction;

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

        /// <summary>
        /// The family and type names, by which the type is found in a document that lacks its
        /// unique id.
        /// </summary>
        public string FamilyName { get; set; } = string.Empty;

        public string FamilyTypeName { get; set; } = string.Empty;
    }
}
