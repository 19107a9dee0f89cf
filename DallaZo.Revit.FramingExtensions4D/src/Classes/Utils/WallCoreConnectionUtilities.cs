using System;
using Autodesk.Revit.DB;
using DallaZo.CompoundStructureExtensions.Utilities;
using DallaZo.Geometry;
using DallaZo.Utilities;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Rules for framing walls into each other.
    /// </summary>
    public static class WallCoreConnectionUtilities
    {
        /// <summary>
        /// Two straight walls can be framed together when they are not parallel and the core of
        /// the connecting wall is wide enough for a vertical stud.
        /// </summary>
        public static bool IsConnectionValidAgainstRules(Wall wall, Wall connectingWall, double verticalStudB)
        {
            var line = LocationUtils.GetLocationCurveCurve(wall) as Line;
            var connectingLine = LocationUtils.GetLocationCurveCurve(connectingWall) as Line;
            if (line == null || connectingLine == null || line.Direction.CrossProduct(connectingLine.Direction).GetLength() < 1e-6)
            {
                return false;
            }
            double coreWidth;
            connectingWall.GetCoreLayerCurve(out coreWidth);
            return DoubleUtilities.IsMoreOrEqual(coreWidth, verticalStudB);
        }

        /// <summary>
        /// Joined walls must share some height.
        /// </summary>
        public static bool IsConnectedWallsHeightsValid(Wall wall, Wall connectingWall)
        {
            BoundingBoxXYZ box = wall.get_BoundingBox(null);
            BoundingBoxXYZ connectingBox = connectingWall.get_BoundingBox(null);
            return DoubleUtilities.IsMoreAndNotEqual(Math.Min(box.Max.Z, connectingBox.Max.Z), Math.Max(box.Min.Z, connectingBox.Min.Z));
        }
    }
}
