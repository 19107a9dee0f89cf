using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The host details were inserted on.
    /// </summary>
    public class InsertedElementHostInfo
    {
        public InsertedElementHostInfo()
        {
        }

        public InsertedElementHostInfo(Element host)
        {
            UId = host.UniqueId;
        }

        /// <summary>
        /// The host's unique id.
        /// </summary>
        public string UId { get; set; }
    }
}
