namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// Extentions of SplitVerticalyNearOpeningType
    /// </summary>
    public static class SplitVerticallyNearOpeningTypeExtensions
    {
        /// <summary>
        /// True if split is required for the SplitVerticalyNearOpeningType
        /// </summary>
        public static bool IsSplitRequired(this SplitVerticalyNearOpeningType splitType)
        {
            // Any of these three placements means the panel is split near the opening. Every other
            // value of the enum, including any added later, counts as no split.
            return splitType == SplitVerticalyNearOpeningType.OnOpeningSide ||
                splitType == SplitVerticalyNearOpeningType.OnNearestStud ||
                splitType == SplitVerticalyNearOpeningType.OnNearestKing;
        }

        /// <summary>
        /// True if a nearest element is required for the SplitVerticalyNearOpeningType
        /// </summary>
        public static bool IsNearestElementRequired(this SplitVerticalyNearOpeningType splitType)
        {
            // This is a subset of the split cases: a split on the opening side needs no nearest
            // stud or king stud to be found.
            return splitType == SplitVerticalyNearOpeningType.OnNearestStud ||
                splitType == SplitVerticalyNearOpeningType.OnNearestKing;
        }

    }
}
