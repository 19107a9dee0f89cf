namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// A rule of a smart-details configuration: which detail it inserts on the host and how.
    /// </summary>
    public class SDRule
    {
        public DetailSettings DetailSettings { get; set; } = new DetailSettings();

        /// <summary>
        /// The rule splits the host, so its details span hosts of the same type.
        /// </summary>
        public bool IsSplitRule { get; set; }
    }
}
