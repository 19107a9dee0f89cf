namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The gravity point inserted for a host.
    /// </summary>
    public class ElementGravityPoint
    {
        /// <summary>
        /// The gravity point element's unique id.
        /// </summary>
        public string InsertedGravityPointGuid { get; set; } = "";
    }
}
