/*
 * Orders CurveAndVerticalSegment items by the start point of each curve, handing both start points
 * to an XYZ_ByDirectionComparer built from the given direction. If anything in the comparison
 * throws, the pair counts as equal and 0 is returned.
 */
using DallaZo.Geometry;
using DallaZo.Geometry.Comparers;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils.Comparers
{
    public class CurveAndVerticalSegmentByDirectionComparer : IComparer<CurveAndVerticalSegment>
    {
        private XYZ_ByDirectionComparer _xyzComparer;

        public CurveAndVerticalSegmentByDirectionComparer(XYZ direction, Document doc)
        {
            _xyzComparer = new XYZ_ByDirectionComparer(direction);
        }

        public int Compare(CurveAndVerticalSegment x, CurveAndVerticalSegment y)
        {
            try
            {
                return _xyzComparer.Compare(x.Curve.GetEndPoint(0), y.Curve.GetEndPoint(0));
            }
            catch { }

            return 0;
        }
    }
}
