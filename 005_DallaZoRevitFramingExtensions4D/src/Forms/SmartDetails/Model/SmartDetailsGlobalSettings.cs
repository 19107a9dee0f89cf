namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model
{
    /// <summary>
    /// The editions of the smart-details tool.
    /// </summary>
    public enum SmartDetailsToolType
    {
        SmartDetails,
        MepHangers
    }

    public static class SmartDetailsToolTypeExtensions
    {
        /// <summary>
        /// True in the MEP hangers edition.
        /// </summary>
        public static bool IsMepHanges(this SmartDetailsToolType toolType)
        {
            return toolType == SmartDetailsToolType.MepHangers;
        }
    }

    /// <summary>
    /// Settings of the running tool shared by its commands.
    /// </summary>
    public static class SmartDetailsGlobalSettings
    {
        /// <summary>
        /// The edition running, set when the add-in starts.
        /// </summary>
        public static SmartDetailsToolType SmartDetailsToolType { get; set; } = SmartDetailsToolType.SmartDetails;
    }
}
