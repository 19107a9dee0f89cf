using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules
{
    /// <summary>
    /// How a rule lays its details out along the host: from where, on which face, how many and
    /// how far apart, and how far from the ends (in feet, or as a part of the host's length).
    /// </summary>
    public class XAxis
    {
        public LayoutDirection LayoutDirection { get; set; } = LayoutDirection.Start;

        public Location Location { get; set; } = Location.NotSet;

        public LayoutRule LayoutRule { get; set; } = LayoutRule.MaximalDistance;

        public double FixedMaximalDistance { get; set; }

        public int FixedNumberInteger { get; set; }

        public double StartOffset { get; set; }

        public double EndOffset { get; set; }

        public double StartOffsetRelativeToLength { get; set; }

        public double EndOffsetRelativeToLength { get; set; }
    }

    /// <summary>
    /// Where a rule places its details across the host, with the offsets from its sides.
    /// </summary>
    public class YAxis
    {
        public LayoutDirection YLayoutDirection { get; set; } = LayoutDirection.Start;

        public double YStartOffset { get; set; }

        public double YEndOffset { get; set; }
    }

    /// <summary>
    /// The neighbouring elements a rule's detail connects to: the faces looked for, the distance
    /// within which the nearest must lie and beyond which the next must lie.
    /// </summary>
    public class ConnTypeSettings
    {
        public ConnectionDirection ConnectionDirection { get; set; } = ConnectionDirection.Top;

        public double MinimalSearchingDistance { get; set; }

        public double MaximalSearchingDistance { get; set; }
    }
}
