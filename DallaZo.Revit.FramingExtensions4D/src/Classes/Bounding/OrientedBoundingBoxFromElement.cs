/*
 * Builds an oriented box around a framing family instance from its location curve, then uses it
 * for intersection tests and drawing. The constructor computes the box once and stores it, and
 * GetBox, IsIntersecting and Draw all read that stored box. CalculateBox returns null if any step
 * throws, so the stored box may be null.
 */
using DallaZo.Geometry;
using DallaZo.Revit.Extentions.Calculate.Intersections;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Bounding
{
    /// <summary>
    /// https://stackoverflow.com/questions/37520748/calculate-the-maximum-bounding-box-of-a-rotated-3d-box
    /// </summary>
    public class OrientedBoundingBoxFromElement
    {
        private OrientedXYZBox _box;
        public FamilyInstance Element;

        #region Constructors

        public OrientedBoundingBoxFromElement(FamilyInstance element, bool isNotVerticalElement = false)
        {
            Element = element;

            // The box is computed only here, so later changes to the element are not reflected in
            // it.
            _box = CalculateBox(element, isNotVerticalElement);
        }

        #endregion Constructors

        public OrientedXYZBox GetBox()
        {
            return _box;
        }

        public OrientedXYZBox CalculateBox(FamilyInstance element, bool isNotVerticalElement = false)
        {
            OrientedXYZBox box = null;
            // Any exception from the helpers or the geometry maths is swallowed, and box stays
            // null.
            try
            {
                var startPoint = LocationUtils.GetLocationCurveCurve(element).GetEndPoint(0);
                var endPoint = LocationUtils.GetLocationCurveCurve(element).GetEndPoint(1);

                double faceOffsetStart, faceOffsetEnd;
                BeamOpenClosedFaceUtils.GetFaseSideOffset(element, out faceOffsetStart, out faceOffsetEnd);

                double H = FramingBeamUtils.GetH(element);
                XYZ lineVector = LocationUtils.GetVectorOfElementLocationLine(element);
                // A cross product is perpendicular to both inputs, so this axis is at right angles
                // to the location line and to the facing orientation.
                XYZ crossVector = lineVector.CrossProduct(element.FacingOrientation);

                // The start points are pushed to opposite sides along the facing orientation,
                // while the end points are pushed along crossVector by half of H each way; with H
                // = 0.5, e1 and e2 each lie 0.25 from endPoint.
                XYZ s1 = startPoint + element.FacingOrientation * faceOffsetStart;
                XYZ s2 = startPoint + element.FacingOrientation.Negate() * faceOffsetEnd;
                XYZ e1 = endPoint + crossVector * H / 2;
                XYZ e2 = endPoint + crossVector.Negate() * H / 2;

                box = new OrientedXYZBox(s1, s2, e1, e2, element.FacingOrientation, crossVector, isNotVerticalElement);
            }
            catch { }
            return box;
        }

        /// <summary>
        /// IsIntersecting. Params ensuure if tested item, drawn as line, should be intersecting or not.
        /// </summary>
        public bool IsIntersecting(Line line, FamilySymbol fs, XYZ desiredFacingOrienatation, bool includeIntersectionsOnEdge = true)
        {
            try
            {
                //Create search line
                OrientedXyzBoxUtils.GetBeamLines(line, fs, desiredFacingOrienatation, out Line lineA, out Line lineB, out Line lineC, out Line lineD);

                // The test gets the original line plus the four lines built from it by
                // GetBeamLines.
                return OrientedXyzBoxUtils.IsIntersectingBox(_box, line, lineA, lineB, lineC, lineD, includeIntersectionsOnEdge);
            }
            catch { }
            // Reached only when GetBeamLines or IsIntersectingBox throws.
            return false;
        }



        public void Draw(Document doc)
        {
            try
            {
                // Exceptions are swallowed here, including the one raised when _box is null, so
                // Draw then does nothing.
                _box.DrawBox(doc);
            }
            catch { }
        }
    }
}
