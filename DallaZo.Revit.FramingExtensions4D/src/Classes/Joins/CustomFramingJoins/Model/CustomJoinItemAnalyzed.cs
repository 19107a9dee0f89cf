using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where one member of a custom join goes: along the x axis from the join's zero, then across
    /// to its centre.
    /// </summary>
    public class CustomJoinItemAnalyzed
    {
        public CustomJoinItemWithType Item { get; set; }
        public FamilySymbolAndDimensionData Symbol { get; set; }
        public int Index { get; set; }
        public int IndexInGroup { get; set; }
        public XYZ TranslationFromZeroXAxis { get; set; }
        public XYZ TranslationFromXAxisToYAxis { get; set; }
        public bool IsExternalInternal { get; set; }
    }

    /// <summary>
    /// A placed member with its start, middle and end along the x axis.
    /// </summary>
    public class CustomJoinItemAnalyzedData : CustomJoinItemAnalyzed
    {
        public XYZ StartPoint { get; set; }
        public XYZ MidPoint { get; set; }
        public XYZ EndPoint { get; set; }
    }
}
