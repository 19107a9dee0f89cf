using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DallaZo.Geometry.Comparers
{
    /// <summary>
    /// Orders points by how far they lie along a direction.
    /// </summary>
    public class XYZ_ByDirectionComparer : IComparer<XYZ>
    {
        private readonly XYZ _direction;

        public XYZ_ByDirectionComparer(XYZ direction)
        {
            _direction = direction;
        }

        public int Compare(XYZ x, XYZ y)
        {
            double difference = x.DotProduct(_direction) - y.DotProduct(_direction);
            return System.Math.Abs(difference) < 1e-9 ? 0 : difference < 0 ? -1 : 1;
        }
    }
}
