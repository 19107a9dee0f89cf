/*
 * Finds a point on an element, as seen in a given view, where a tag can be placed for a preferred
 * horizontal and vertical position. The constructor decides which element to measure and fills
 * four corner points from the element's extreme extents along the view's right and up directions.
 * A single-member assembly is measured through its member; other assemblies supply their own point
 * set. GetPoint then returns a corner, an edge midpoint or a centre built from those corners. When
 * any corner is missing, or in the fallback branch for two fixed categories, it returns the centre
 * of the element's bounding box instead.
 */
using System.Collections.Generic;
using System.Linq;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.GeometryUtils;
using DallaZo.Revit.Extentions.GravityPoint;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.Enums;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.SmartTags.TagOverlap
{

    public class PlacePointInPrefferedElementEdgePosition
    {
        /// <summary>
        /// Corners of the measured element in view terms, filled by reference in the constructor;
        /// any of them may stay null, and GetPoint then returns the bounding-box centre.
        /// </summary>
        public XYZ bottomLeft;
        public XYZ bottomRight;
        public XYZ topLeft;
        public XYZ topRight;

        /// <summary>
        /// The element whose geometry and bounding box are actually used, which can differ from the
        /// element passed in when an assembly has a single main element.
        /// </summary>
        private Element _elForGeometryMeasure;
        private BuiltInCategory ElementCategory;
        public PlacePointInPrefferedElementEdgePosition(Element elToTag, View view)
        {
            List<XYZ> pts = null;
            // The category is read before an assembly may be swapped for its single member, so in
            // that case it stays the assembly's category, which is what the fallback branch of
            // GetPoint compares against.
            this.ElementCategory = (BuiltInCategory)elToTag.Category.Id.IntegerValue;
            

            // An assembly with exactly one main element is measured as that element; with any
            // other count the assembly itself is measured, using the point set gathered by
            // GetPointsOfAssemblyInstance.
            if (elToTag is AssemblyInstance assemblyInstance)
            {
                List<Element> comps = assemblyInstance.GetMainElementsOfAssembly();
                if (comps.Count == 1)
                    elToTag = comps[0];
                else
                    pts = GetPointsOfAssemblyInstance(assemblyInstance);
            }

            this._elForGeometryMeasure = elToTag;
            
            // pts stays null for non-assembly elements and single-member assemblies, so only
            // multi-member assemblies pass explicit points.
            elToTag.GetMostDistantPointsOfElement(view.RightDirection, view.ViewDirection, view.UpDirection, ref bottomLeft, ref bottomRight, ref topLeft, ref topRight, true, pts, true);
        }

        public Element GetElementForGeometryMeasure()
        {
            return this._elForGeometryMeasure;
        }

        public XYZ GetPoint(TaggingDetails td)
        {
            return GetPoint(td.PreferredPosition.TagginRulePositionHorizontal, td.PreferredPosition.TagginRulePositionVertical);
        }
        public XYZ GetPoint(TagginRulePositionHorizontal tHor, TagginRulePositionVertical tVer)
        {
            // Falls back to the model bounding-box centre (view argument null) if any corner was
            // left unset.
            if (this.topLeft == null || this.topRight == null || this.bottomLeft == null || this.bottomRight == null)
            {
                BoundingBoxXYZ bb = this._elForGeometryMeasure.get_BoundingBox(null);
                return (bb.Min + bb.Max) / 2.0;
            }

            // Center with Middle gives the midpoint of the top edge, not the area centre.
            // Combinations not listed below, such as Center with Center or any PositionByHost
            // value, reach the final else.
            if (tHor == TagginRulePositionHorizontal.Center && tVer == TagginRulePositionVertical.Middle)
            {
                
                return (this.topLeft + this.topRight) / 2;
            }
            else if (tHor == TagginRulePositionHorizontal.Center && tVer == TagginRulePositionVertical.Bottom)
            {
                return (this.bottomLeft + this.bottomRight) / 2;
            }
            else if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Center)
            {
                return (this.bottomLeft + this.topLeft) / 2;
            }
            else if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Center)
            {
                return (this.bottomRight + this.topRight) / 2;
            }
            else if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Bottom)
            {
                return this.bottomLeft;
            }
            else if (tHor == TagginRulePositionHorizontal.Left && tVer == TagginRulePositionVertical.Middle)
            {
                return this.topLeft;
            }
            else if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Middle)
            {
                return this.topRight;
            }
            else if (tHor == TagginRulePositionHorizontal.Right && tVer == TagginRulePositionVertical.Bottom)
            {
                return this.bottomRight;
            }
            else
            {
                // For two fixed categories the bounding-box centre is used; for all others the
                // four corners are averaged, e.g. (0,0,0), (2,0,0), (0,0,4) and (2,0,4) give
                // (1,0,2).
                if (this.ElementCategory ==(BuiltInCategory) (-2009030) || ElementCategory ==(BuiltInCategory) (-2000267))
                {
                    BoundingBoxXYZ bb = this._elForGeometryMeasure.get_BoundingBox(null);
                    return (bb.Min + bb.Max) / 2.0;

                }
                else
                {
                    return (this.bottomLeft + this.topLeft + this.bottomRight + this.topRight) / 4;
                }
            }
        }




        /// <summary>
        /// Gathers the points used to measure a multi-member assembly. If any members have frame
        /// hosts, only the hosts' geometry points are returned. Otherwise the points come from all
        /// members left after removing elements of one fixed category and those matched by the
        /// gravity-point check.
        /// </summary>
        private List<XYZ> GetPointsOfAssemblyInstance(AssemblyInstance assemblyInstance)
        {
            List<XYZ> points = new List<XYZ>();

            // Get all elements in the assembly instance
            List<Element> elementsInAssemblyInstance = assemblyInstance.GetAllAssemblyElements();
            // Frame hosts are looked up from the full member list before any filtering, so the
            // removals below do not affect which hosts are found.
            List<Element> frameHosts = FrameAssemblyUtils.GetFrameHostFromMembers(elementsInAssemblyInstance).Cast<Element>().ToList();

            elementsInAssemblyInstance.RemoveAll(x => x.IsElementOfCategory((BuiltInCategory)(-2000023)));
            elementsInAssemblyInstance.RemoveAll(GravityPointManager.IsElementPelreLiaGravityPoint);
            if (frameHosts.Any())
                elementsInAssemblyInstance.RemoveAll(x => frameHosts.Any(y => y.Id == x.Id));



            // Returns frame-host points whenever at least one host exists, so the filtered member
            // list is only used when there are none.
            return (frameHosts.Count > 0 ? frameHosts : elementsInAssemblyInstance).GetAllPointsInGeometry();
        }

    }




}
