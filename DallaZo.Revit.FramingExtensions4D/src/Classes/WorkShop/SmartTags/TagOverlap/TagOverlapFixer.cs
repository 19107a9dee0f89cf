/*
 * Moves tags in a view away from overlaps with other tags or with the element they tag.
 * AvoidOverlapForTags tests a tag's outline against a list of outlines with
 * CheckIfThereAreIntersectingTags. On a hit, SearchForEmptyNoElmentPst tries offsets along the
 * view's right or up direction until a free spot is found. The result is an offset vector, which
 * is zero when nothing is needed or found; ApplyMoveAfterOverlap moves a tag and its outline by
 * such an offset. MoveToDesiredDirectioByTagBoxSize and GetTagDimensionsOnPlaneZ turn a tag's
 * bounding box into a one-tag-size step along a direction, including directions not aligned with
 * the axes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using DallaZo.ElementUtils;
using DallaZo.Geometry;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.TagOverlap
{
    public static class TagOverlapFixer
    {
        public static XYZ AvoidOverlapForTags(Document doc, View view, List<Outline> elementOutlines, Element elementToTag, TaggingDetails td, ITagElement tag, Outline tagOutline)
        {
            // Returns zero without any check when AvoidTagOverlap is off in the tagging details.
            if (td.PreferredPosition.AvoidTagOverlap)
            {
                // An empty list is filled with the outlines of the tags stored under
                // "SmartViewTags" for this view, after entries whose tags no longer exist are
                // removed. Because the caller's own list is filled, later calls with the same list
                // skip this lookup. Tags without a bounding box in the view are left out.
                if (elementOutlines.Count == 0)
                {
                    ViewTags vt = ViewTags.GetViewTags(view, "SmartViewTags");
                    vt.DeleteMissingTags(doc);
                    foreach (Element tagElemet in vt.GetTagElements(doc))
                    {

                        BoundingBoxXYZ bbxyz = tagElemet.get_BoundingBox(view);
                        if (bbxyz != null)
                        {
                            Outline outl = bbxyz.GetOutline();
                            if (outl != null)
                                elementOutlines.Add(outl);
                        }
                    }
                }

                bool thereAreIntersectingElements = CheckIfThereAreIntersectingTags(elementOutlines, tagOutline, view, elementToTag);

                if (thereAreIntersectingElements)
                {
                    XYZ distanceInDesiredDirection = view.RightDirection;
                    PositionCorrection position = new PositionCorrection()
                    {
                        TagginPositionCorrectionDirection = TagginRulePositionCorrection.Horizontal,
                        PositionCorrectionSearchDistance = 50
                    };
                    // Vertical tags are searched along the view's up direction, all others along
                    // its right direction.
                    if (tag.TagOrientation == TagOrientation.Vertical)
                    {
                        position.TagginPositionCorrectionDirection = TagginRulePositionCorrection.Vertical;
                        distanceInDesiredDirection = view.UpDirection;
                    }

                    // avoidOverlapElementToTag is false here, so the search tests against
                    // elementOutlines, alternating sides around the tag outline passed in.
                    return SearchForEmptyNoElmentPst(tag.GetElement(), view, distanceInDesiredDirection, elementToTag, false, elementOutlines, null, false, tagOutline);
                }

            }
            return XYZ.Zero;

        }
        // Does same thing on IndependedTag and smart tags (this overload)
        public static XYZ AvoidOverlapForTags(View view, List<Outline> elementOutlines, Element elementToTag, IndependentTag tag, Outline tagOutline)
        {
            // Unlike the other overload, this one reads no settings and does not fill an empty
            // list, and any exception gives a zero offset.
            try
            {
                bool thereAreIntersectingElements = CheckIfThereAreIntersectingTags(elementOutlines, tagOutline, view, elementToTag);
                if (thereAreIntersectingElements)
                {
                    XYZ distanceInDesiredDirection = view.RightDirection;
                    PositionCorrection position = new PositionCorrection()
                    {
                        TagginPositionCorrectionDirection = TagginRulePositionCorrection.Horizontal,
                        PositionCorrectionSearchDistance = 50,
                    };
                    if (tag.TagOrientation == TagOrientation.Vertical)
                    {
                        position.TagginPositionCorrectionDirection = TagginRulePositionCorrection.Vertical;
                        distanceInDesiredDirection = view.UpDirection;
                    }

                    // No outline is passed, so each search step reads the tag's bounding box from
                    // the view.
                    return SearchForEmptyNoElmentPst(tag, view, distanceInDesiredDirection, elementToTag,
                        false, elementOutlines, null, false, null);
                }
            }
            catch
            {
                // We did our best to fix possible overlaps, if it fails then it fails
            }
            return XYZ.Zero;
        }

        public static void ApplyMoveAfterOverlap(Element elementToTag, Element tag, XYZ dPst, Outline tagOutline)
        {
            try
            {
                // Room tags are moved through their location; any other tag is treated as an
                // IndependentTag and its head position is shifted.
                if (elementToTag is Room)
                {
                    tag.As<RoomTag>().Location.Move(dPst);
                }
                else
                {
                    tag.As<IndependentTag>().TagHeadPosition += dPst;
                }

                // The outline is shifted too, so later overlap checks see the new position. If the
                // move throws, the catch skips this and the outline stays where it was.
                tagOutline.MinimumPoint += dPst;
                tagOutline.MaximumPoint += dPst;
            }
            catch
            {

            }

        }
        public static bool CheckIfThereAreIntersectingTags(List<Outline> elementOutlines, Outline outline, View view, Element elToTag)
        {
            // Before each test, the stored outline is shifted along ViewDirection by the value
            // GetDistanceInVerctorWithSign gives for the two centres. The shift changes the
            // outlines in the list itself, not copies.
            XYZ outlineCentre = (outline.MinimumPoint + outline.MaximumPoint) / 2;
            foreach (Outline ol in elementOutlines)
            {
                XYZ olCentre = (ol.MinimumPoint + ol.MaximumPoint) / 2;
                double distance = olCentre.GetDistanceInVerctorWithSign(outlineCentre, view.ViewDirection);
                ol.MaximumPoint += view.ViewDirection * distance;
                ol.MinimumPoint += view.ViewDirection * distance;
                // The first outline that intersects within a tolerance of 0.01 ends the loop with
                // true; an empty list gives false.
                if (outline.Intersects(ol, 0.01))
                {
                    return true;
                }
            }
            return false;
        }

        public static Tuple<double, double> GetTagDimensionsOnPlaneZ(Document doc, BoundingBoxXYZ bb, View view)
        {
            try
            {
                // Two planes with the box's BasisX as normal pass through Min and Max. d1 is the
                // distance from Min to its projection on the Max plane, and d2 is the distance
                // from that projected point to Max.
                Plane planeMin = PlaneUtils.NewPlane(bb.Transform.BasisX, bb.Min);
                Plane planeMax = PlaneUtils.NewPlane(bb.Transform.BasisX.Negate(), bb.Max);


                XYZ minPointProjected = ProjectionUtils.PointProjectionOnPlane(planeMax, bb.Min);
                XYZ maxPointProjected = ProjectionUtils.PointProjectionOnPlane(planeMin, bb.Max);

                double d1 = bb.Min.DistanceTo(minPointProjected); // světle zelená
                double d2 = minPointProjected.DistanceTo(bb.Max); // reálná velikost

                // The absolute X and Y of the view's right direction serve as cosine and sine of
                // the view rotation in the 2×2 system below.
                double xDirComponent = Math.Abs(view.RightDirection.X);
                double yDirComponent = Math.Abs(view.RightDirection.Y);

                /*
                 Rovnice: 
                     dx*cosRot + dU*sinRot = d1 
                    -dR*sinRot + dy*cosRot = d2
                */
                // Halp Plz https://www.wolframalpha.com/input?i=solve+for+x+and+y+x*cosA+%2B+y*sinA+%3D+c%2C+-x*sinA+%2B+y*cosa+%3D+d


                double dR, dU, dZofd1, dZofd2;
                // The denominator is cos² − sin², which is zero at 45°, where both extents of the
                // box are the same sum of width and height; that is a failure and yields (0, 0).
                if (Math.Abs(xDirComponent - yDirComponent) < 0.00001)
                {
                    return Tuple.Create(0.0, 0.0);
                }
                // Worked case: with components 0.8 and 0.6, d1 = 4 and d2 = 3 give dU = (1.92 −
                // 1.08) / 0.28 = 3, dZofd2 = 4, dR = 0 and dZofd1 = 0, so the method returns (5,
                // 0).
                dU = (d1 * xDirComponent * yDirComponent - yDirComponent * yDirComponent * d2) / (xDirComponent * xDirComponent - yDirComponent * yDirComponent);
                dZofd2 = xDirComponent * dU / yDirComponent;
                dR = d1 - dZofd2;
                dZofd1 = d2 - dU;

                // Can define which one is true know that d2 is always perpendicular to desired direction (negate or flip)
                // Seems to work as it is now
                // d1 is always horizontal and d2 is always vertical
                double maxD2d1 = Math.Sqrt((dR * dR) + (dZofd1 * dZofd1));
                double maxD1d2 = Math.Sqrt((dU * dU) + (dZofd2 * dZofd2));

                // Item1 is the length built from dU and dZofd2, and Item2 the length built from dR
                // and dZofd1; any exception above returns (0, 0).
                return Tuple.Create(maxD1d2, maxD2d1);
            }
            catch
            {
            }
            return Tuple.Create(0.0, 0.0);


        }

        public static XYZ MoveToDesiredDirectioByTagBoxSize(Element tag, View view, XYZ direction)
        {

            // Returns the direction scaled by the tag's size along it, so for a unit direction its
            // length is one tag extent. Axis-aligned directions use the bounding box extent on
            // that axis.
            BoundingBoxXYZ tagBB = tag.get_BoundingBox(view);
            if (direction.IsAlmostEqualTo(XYZ.BasisZ) || direction.Negate().IsAlmostEqualTo(XYZ.BasisZ))
            {
                return direction * (tagBB.Max.Z - tagBB.Min.Z);
            }
            else if (direction.IsAlmostEqualTo(XYZ.BasisX) || direction.Negate().IsAlmostEqualTo(XYZ.BasisX))
            {
                return direction * (tagBB.Max.X - tagBB.Min.X);
            }
            else if (direction.IsAlmostEqualTo(XYZ.BasisY) || direction.Negate().IsAlmostEqualTo(XYZ.BasisY))
            {
                return direction * (tagBB.Max.Y - tagBB.Min.Y);
            }
            else if (!view.UpDirection.IsAlmostEqualTo(XYZ.BasisZ, 0.0001) && !view.UpDirection.IsAlmostEqualTo((-XYZ.BasisZ), 0.0001))
            {
                Tuple<double, double> distances = GetTagDimensionsOnPlaneZ(view.Document, tagBB, view);
                if (direction.IsAlmostEqualTo(view.RightDirection, 0.00001) || direction.IsAlmostEqualTo(-view.RightDirection, 0.00001))
                {
                    return direction * distances.Item1;
                }
                else
                {
                    return direction * distances.Item2;
                }
            }
            else
            {
                // In views whose up direction is ±Z, the step is the horizontal distance from Min
                // to the vertical line through Max.
                Line l = LineUtils.NewLineUnbound(tagBB.Max, XYZ.BasisZ);
                XYZ projPointMaxToZ = l.GetPointProjected(tagBB.Min);
                double distBmin = projPointMaxToZ.DistanceTo(tagBB.Min);
                return direction * distBmin;
            }
        }

        public static XYZ SearchForEmptyNoElmentPst(Element tag, View view, XYZ direction, Element elementToTag, bool avoidOverlapElementToTag = true, List<Outline> elementOutlines = null, XYZ tagOutlineDelta = null, bool forceSearchLoop = false, Outline myTagOutline = null)
        {
            int sign = 1;
            int pow = 1;

            double d = .01;
            double distanceMax = 10;
            AssemblyInstance elementToTagAssembly;
            // Some tags can be taller to then Element bounding box, use this logig on these
            if (avoidOverlapElementToTag && !forceSearchLoop)
            {
                // Without the search loop, this returns one tag size along direction at once,
                // computed exactly as in MoveToDesiredDirectioByTagBoxSize, with no intersection
                // test.
                BoundingBoxXYZ tagBB = tag.get_BoundingBox(view);
                if (direction.IsAlmostEqualTo(XYZ.BasisZ) || direction.Negate().IsAlmostEqualTo(XYZ.BasisZ))
                {
                    return direction * (tagBB.Max.Z - tagBB.Min.Z);
                }
                else if (direction.IsAlmostEqualTo(XYZ.BasisX) || direction.Negate().IsAlmostEqualTo(XYZ.BasisX))
                {
                    return direction * (tagBB.Max.X - tagBB.Min.X);
                }
                else if (direction.IsAlmostEqualTo(XYZ.BasisY) || direction.Negate().IsAlmostEqualTo(XYZ.BasisY))
                {
                    return direction * (tagBB.Max.Y - tagBB.Min.Y);
                }
                else if (!view.UpDirection.IsAlmostEqualTo(XYZ.BasisZ, 0.0001) && !view.UpDirection.IsAlmostEqualTo((-XYZ.BasisZ), 0.0001))
                {
                    Tuple<double, double> distances = GetTagDimensionsOnPlaneZ(view.Document, tagBB, view);
                    if (direction.IsAlmostEqualTo(view.RightDirection, 0.00001) || direction.IsAlmostEqualTo(-view.RightDirection, 0.00001))
                    {
                        return direction * distances.Item1;
                    }
                    else
                    {
                        return direction * distances.Item2;
                    }
                }
                else
                {
                    Line l = LineUtils.NewLineUnbound(tagBB.Max, XYZ.BasisZ);
                    XYZ projPointMaxToZ = l.GetPointProjected(tagBB.Min);
                    double distBmin = projPointMaxToZ.DistanceTo(tagBB.Min);
                    return direction * distBmin;
                }
            }
            else if ((elementToTagAssembly = elementToTag as AssemblyInstance) != null)
            {
                // For an assembly with exactly one main element, that member is tested instead of
                // the assembly.
                List<Element> memberElementsOfAssemblies = elementToTagAssembly.GetMainElementsOfAssembly();
                if (memberElementsOfAssemblies.Count == 1)
                {
                    elementToTag = memberElementsOfAssemblies[0];
                }
            }

            // The loop is reached only when sign flips on every pass, so offsets alternate sides
            // with growing size: 0.01, −0.01, 0.02, −0.03, 0.04 and so on. It stops once a
            // positive value exceeds distanceMax (at 10.02), after about a thousand tries.
            for (double searchDtistance = d; searchDtistance <= distanceMax; searchDtistance = sign * d * pow++)
            {
                if (!avoidOverlapElementToTag || forceSearchLoop)
                {
                    sign *= -1;
                }
                Outline tagOutline;
                if (myTagOutline != null)
                {
                    // A copy of the given outline is moved on each pass, so every offset is
                    // measured from the starting position and the caller's outline is not changed.
                    // Without one, the tag's current bounding box is read on every pass.
                    tagOutline = new Outline(myTagOutline);
                }
                else
                {
                    tagOutline = tag.get_BoundingBox(view).GetOutline();
                }
                tagOutline.MinimumPoint += direction * searchDtistance;
                tagOutline.MaximumPoint += direction * searchDtistance;

                bool intersects;
                if (avoidOverlapElementToTag)
                {
                    intersects = CheckIfTagAndElementIntersects(tagOutline, elementToTag, view);
                }
                else
                {
                    intersects = CheckIfThereAreIntersectingTags(elementOutlines, tagOutline, view, elementToTag);
                }

                if (!intersects)
                {
                    // The first free offset is returned as a vector; zero means no free spot was
                    // found within the range.
                    return direction * searchDtistance;
                }
            }
            return XYZ.Zero;
        }

        public static bool CheckIfTagAndElementIntersects(Outline tagOutline, Element elToTag, View view, PlacePointInPrefferedElementEdgePosition positioner = null)
        {
            BoundingBoxXYZ bb = elToTag.get_BoundingBox(view);
            Outline elToTagOutline = bb.GetOutline();
            // For structural framing, a given positioner replaces the element's box with its
            // bottomLeft and topRight corners.
            if (positioner != null)
            {
                if (elToTag.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    elToTagOutline.MinimumPoint = positioner.bottomLeft;
                    elToTagOutline.MaximumPoint = positioner.topRight;
                }
            }
            XYZ elToTagCentre = (elToTagOutline.MinimumPoint + elToTagOutline.MaximumPoint) / 2;
            XYZ tagCentre = (tagOutline.MinimumPoint + tagOutline.MaximumPoint) / 2;
            // As in CheckIfThereAreIntersectingTags, the element outline is shifted along
            // ViewDirection by the centre offset before an intersection test with a near-zero
            // tolerance.
            double distancePlane = elToTagCentre.GetDistanceInVerctorWithSign(tagCentre, view.ViewDirection);
            elToTagOutline.MaximumPoint += view.ViewDirection * distancePlane;
            elToTagOutline.MinimumPoint += view.ViewDirection * distancePlane;
            if (tagOutline.Intersects(elToTagOutline, 0.0000001))
            {
                return true;
            }
            return false;

        }
    }
}
