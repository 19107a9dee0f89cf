using Autodesk.Revit.DB;

namespace DallaZo.Geometry
{
    /// <summary>
    /// Bounding box helpers.
    /// </summary>
    public static class BoundingBoxUtils
    {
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
