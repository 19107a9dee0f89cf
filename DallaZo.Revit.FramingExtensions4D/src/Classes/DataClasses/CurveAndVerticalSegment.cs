using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// A curve of a frame with its vertical segment.
    /// </summary>
    public class CurveAndVerticalSegment
    {
        public Curve Curve { get; set; }
    }
}
