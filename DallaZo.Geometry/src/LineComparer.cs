/*
 * Lets Revit lines act as keys in hash-based collections, using LineUtils for equality and hashing
 * the endpoints' text.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y) => LineUtils.AreLinesEqual(x, y);

        public int GetHashCode(Line line)
        {
            try
            {
                // Hashes the start point's string followed by the end point's string.
                return (CurveUtils.GetEndPoint(line, 0).ToString() + CurveUtils.GetEndPoint(line, 1).ToString()).GetHashCode();
            }
            catch
            {
            }

            // Reached only when reading an endpoint throws.
            return line.GetHashCode();
        }
    }
}
