using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Bounding box helpers.
    /// </summary>
    public static class BoundingBoxUtils
    {
        /// <summary>
        /// The outline between the two corners, in the document's model coordinates.
        /// </summary>
        public static Outline GetOutline(Document doc, XYZ min, XYZ max)
        {
            return new Outline(new XYZ(System.Math.Min(min.X, max.X), System.Math.Min(min.Y, max.Y), System.Math.Min(min.Z, max.Z)),
                new XYZ(System.Math.Max(min.X, max.X), System.Math.Max(min.Y, max.Y), System.Math.Max(min.Z, max.Z)));
        }

        /// <summary>
        /// Grows the box by the distance along the direction: the side it points to moves out.
        /// </summary>
        public static void Expand(this BoundingBoxXYZ bb, XYZ direction, double distance)
        {
            XYZ shift = direction.Normalize() * distance;
            bb.Min = new XYZ(bb.Min.X + System.Math.Min(0, shift.X), bb.Min.Y + System.Math.Min(0, shift.Y), bb.Min.Z + System.Math.Min(0, shift.Z));
            bb.Max = new XYZ(bb.Max.X + System.Math.Max(0, shift.X), bb.Max.Y + System.Math.Max(0, shift.Y), bb.Max.Z + System.Math.Max(0, shift.Z));
        }

        /// <summary>
        /// Gets the model outline around the box's corners.
        /// </summary>
        public static Outline GetOutline(this BoundingBoxXYZ bb)
        {
            Outline outline = null;
            foreach (double x in new[] { bb.Min.X, bb.Max.X })
            {
                foreach (double y in new[] { bb.Min.Y, bb.Max.Y })
                {
                    foreach (double z in new[] { bb.Min.Z, bb.Max.Z })
                    {
                        XYZ corner = bb.Transform.OfPoint(new XYZ(x, y, z));
                        outline = outline ?? new Outline(corner, corner);
                        outline.AddPoint(corner);
                    }
                }
            }
            return outline;
        }
    }
}
