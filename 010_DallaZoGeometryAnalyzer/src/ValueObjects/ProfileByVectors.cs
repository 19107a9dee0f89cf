using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// A closed profile given by its corner points in order.
    /// </summary>
    public class ProfileByVectors
    {
        public List<XYZ> Points { get; set; } = new List<XYZ>();
    }
}
