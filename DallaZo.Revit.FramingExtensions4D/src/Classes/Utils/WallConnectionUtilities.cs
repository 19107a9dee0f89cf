/*
 * Works out how Revit walls meet each other for framing: which wall joins at a given end of a
 * wall, which walls butt into a wall's side as T joins, and how such T joins pair up into
 * crossings. Each lookup first reads Revit's own join lists through
 * ConnectingByEndsCallOnlyPrechecked. When those give nothing, it falls back to geometry: nearby
 * walls come from a widened bounding box, the wall's location line is intersected with a plane
 * through the other wall, and a hit is accepted only within GetAllowedOffset.
 * GetVectorOfConnectingWall, the Document overload of GetTTypeConnectionsFromWall,
 * GetNearWallsByBbox and CombineCrossTTypeJoins swallow exceptions and return whatever they had
 * built so far, null or a possibly empty list.
 */
using Ac.Revit.Framing4D.UI.ViewModels.FrameHostTypes;
using DallaZo.CompoundStructureExtensions.Utilities;
using DallaZo.Geometry;
using DallaZo.Revit.Extentions.BID.WallJoins.Enums;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils.WallJoinAnalysis;
using DallaZo.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using DallaZo.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class WallConnectionUtilities
    {
        /// <summary>
        /// Returns a vector along the wall that meets wall at end wallEndNr. VectorUtils.GetVector
        /// builds it from that wall's joined end first and its far end second. Revit's joins at
        /// that end are tried first, and the geometric search below runs only if none of them
        /// yields a vector. When several walls qualify, the last one examined wins. Null comes back
        /// if nothing qualifies or something throws. In the geometric search, connectingWall is the
        /// wall that gave the vector.
        /// </summary>
        public static XYZ GetVectorOfConnectingWall(Wall wall, int wallEndNr, double verticalStudB, out Wall connectingWall)
        {
            XYZ resultVec = null;
            connectingWall = null;
            try
            {
                // get_ElementsAtJoin lists the elements Revit has joined at that end of the
                // location curve; the Id check skips the wall itself should it be listed.
                ElementArray ca = LocationUtils.GetLocationCurve(wall).get_ElementsAtJoin(wallEndNr);
                foreach (Element el in ca)
                {
                    if (el.Id != wall.Id)
                    {
                        connectingWall = el as Wall;
                        if (connectingWall != null)
                        {
                            int connectingWallEndNr = 0;
                            bool connectionValid = WallCoreConnectionUtilities.IsConnectionValidAgainstRules(wall, connectingWall, verticalStudB);
                            if (connectionValid)
                            {
                                WallConnectionType cnType; Wall cn; Wall cnTo;
                                // Both join lists are read here; connectingWallEndNr is the end at
                                // which connectingWall lists wall, or -1 if it lists it at neither
                                // end.
                                ConnectingByEndsCallOnlyPrechecked(wall, connectingWall, out wallEndNr, out connectingWallEndNr,
                                    out cnType, out cn, out cnTo);
                                // This wall ends on the other's side, which lists none of its own
                                // ends here, so it gives no vector.
                                if (connectingWallEndNr == -1)
                                {
                                    continue;
                                }

                                // (n + 1) % 2 picks the other end, so 0 gives 1 and 1 gives 0.
                                int otherEnd = (connectingWallEndNr + 1) % 2;
                                Curve cc = LocationUtils.GetLocationCurveCurve(connectingWall);
                                // Each later qualifying join overwrites resultVec, so the last one
                                // in Revit's list is returned.
                                resultVec = VectorUtils.GetVector(cc.GetEndPoint(connectingWallEndNr), cc.GetEndPoint(otherEnd));
                            }
                        }
                    }
                }
                // No Revit join at this end gave a vector, so look for a wall whose end only touches
                // this wall.
                if (resultVec is null)
                {
                    // Cleared so that the join loop's last examined wall is not reported when the
                    // geometric search finds nothing.
                    connectingWall = null;
                    try
                    {
                        Curve lc = LocationUtils.GetLocationCurveCurve(wall);
                        // The same tolerance sizes the search box and bounds both distance tests
                        // below, e.g. 0.333333 ft for a wall 0.5 ft wide.
                        double allowedOffset = GetAllowedOffset(wall);

                        var nearWallsByBbox = GetNearWallsByBbox(wall.Document, wall, allowedOffset);
                        foreach (Element el in nearWallsByBbox)
                        {
                            Wall connectingWall0 = el as Wall;
                            if (connectingWall0 != null && connectingWall0.Id != wall.Id)
                            {
                                int wall0ConnectingWallEndNr = 0;
                                int connectingWall0ConnectingWallEndNr = 0;
                                WallConnectionType cnType; Wall cn; Wall cnTo;

                                bool connectionValid = WallCoreConnectionUtilities.IsConnectionValidAgainstRules(wall, connectingWall0, verticalStudB);
                                // Walls that Revit joins to wall at either end, in either
                                // direction, are skipped here, so only unjoined walls are
                                // measured.
                                if (connectionValid && !ConnectingByEndsCallOnlyPrechecked(wall, connectingWall0, out wall0ConnectingWallEndNr, out connectingWall0ConnectingWallEndNr,
                                    out cnType, out cn, out cnTo))
                                {
                                    Curve cc0 = LocationUtils.GetLocationCurveCurve(connectingWall0);

                                    Plane pl = PlaneUtils.NewPlane(VectorUtils.GetWallNormal(connectingWall0, false), CurveUtils.GetEndPoint(cc0, 0));
                                    // The hit is the point where wall's location line meets a
                                    // plane through connectingWall0's start point, with the normal
                                    // taken from VectorUtils.GetWallNormal.
                                    XYZ intersection = IntersectionUtils.LinePlaneIntersection(pl, CurveUtils.GetEndPoint(lc, 0), CurveUtils.GetEndPoint(lc, 1));
                                    if (intersection != null)
                                    {
                                        // Only a hit lying on wall's own location curve counts,
                                        // not one beyond its ends.
                                        bool isOnCurve = CurveUtils.IsPointOnCurve(lc, intersection);
                                        if (isOnCurve)
                                        {
                                            double connectionOffset = 0.0;
                                            int touchingEndNr = 0;
                                            // The nearer end of connectingWall0 is taken as the
                                            // touching one; on a tie, end 1 is chosen because the
                                            // test is strict.
                                            if (CurveUtils.GetEndPoint(cc0, 0).DistanceTo(intersection) <
                                                    CurveUtils.GetEndPoint(cc0, 1).DistanceTo(intersection))
                                            {
                                                connectionOffset = CurveUtils.GetEndPoint(cc0, 0).DistanceTo(intersection);
                                                touchingEndNr = 0;
                                            }
                                            else
                                            {
                                                connectionOffset = CurveUtils.GetEndPoint(cc0, 1).DistanceTo(intersection);
                                                touchingEndNr = 1;
                                            }

                                            // With a tolerance of 0.333333 ft, an end 0.3 ft from
                                            // the hit passes and one 0.4 ft away fails.
                                            if (DoubleUtilities.IsLessOrEqual(connectionOffset, allowedOffset))
                                            {
                                                double wallEndDistance = CurveUtils.GetEndPoint(lc, wallEndNr).DistanceTo(intersection);
                                                // Not more than the tolerance means the hit must
                                                // also lie near end wallEndNr of wall, so a wall
                                                // crossing mid-span is rejected here.
                                                if (!DoubleUtilities.IsMoreAndNotEqual(wallEndDistance, allowedOffset))
                                                {
                                                    connectingWall = connectingWall0;
                                                    resultVec = VectorUtils.GetVector(CurveUtils.GetEndPoint(cc0, touchingEndNr), CurveUtils.GetEndPoint(cc0, (touchingEndNr + 1) % 2));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return resultVec;
        }
        /// <summary>
        /// Holds one candidate found by the list overload of ConnectingByEndsCallOnlyPrechecked, so
        /// that candidates can be filtered by end and chosen by direction before the out values are
        /// set.
        /// </summary>
        public class WalConnectionTempInfo
        {
            public WallConnectionType Wtc { get; set; }
            /// <summary>
            /// Connector and ConnectsTo are filled only for Around candidates; end-to-end
            /// candidates leave them null.
            /// </summary>
            public Wall Connector;
            public Wall ConnectsTo;

            /// <summary>
            /// Wall0End is the examined wall's end, or -1 when only the neighbour lists that wall;
            /// Wall1End is the neighbour's end at which it lists that wall, or -1.
            /// </summary>
            public int Wall0End;
            public int Wall1End;

            public Wall NeighbourWall;
        }

        /// <summary>
        /// Tolerance for how far a wall's end may sit from another wall's line and still count as
        /// touching. It is half this wall's width plus a fixed step, e.g. width 0.5 ft gives 0.25 +
        /// 0.083333 = 0.333333 ft.
        /// </summary>
        public static double GetAllowedOffset(Wall wall)
        {
            double minimalStep = 0.083333; // revit internal units are feet, so about one inch, added to half the width of the wall
            return (wall.Width / 2.0) + minimalStep;
        }

        /// <summary>
        /// In the wood tool the tolerance is the smaller of the two half-widths, e.g. widths 0.5
        /// and 0.3 ft give 0.15 ft; otherwise it is GetAllowedOffset of mainWall. A T join must
        /// cross the main wall farther than this from both of its ends.
        /// </summary>
        public static double GetAllowedOffsetForNotConnectedLJoin(Wall mainWall, Wall otherWall)
        {
            if(GLOBAL_STATE.IsWoodTool())
            {
                return DoubleUtilities.GetMin(new double[] { (mainWall.Width / 2.0), (otherWall.Width / 2.0) });
            }

            return GetAllowedOffset(mainWall);
        }

        /// <summary>
        /// Collects the T joins of the frame host's parent wall. When the direct host is a merged
        /// Part over a wall, it appends the T joins of each other merged parent host, in the order
        /// GetMergedParentHostsWithoutMain gives them.
        /// </summary>
        public static List<WallAndInteger> GetTTypeConnectionsFromWall(FramingHost frameHost, double verticalStudB)
        {
            var result = new List<WallAndInteger>();

            var parentHostWall = frameHost.ParentHost as Wall;

            result = GetTTypeConnectionsFromWall(frameHost.Document, parentHostWall, verticalStudB);

            var part = frameHost.DirectFrameHost as Part;
            if(part != null && frameHost.ParentHost is Wall && PartUtils.IsMergedPart(part))
            {
                var otherMergedHosts = frameHost.GetMergedParentHostsWithoutMain();
                foreach(var mergedPartHostItem in otherMergedHosts)
                {
                    result.AddRange(GetTTypeConnectionsFromWall(frameHost.Document, mergedPartHostItem as Wall, verticalStudB));
                }
            }

            return result;
        }

        /// <summary>
        /// Lists walls whose end meets wall's side as T joins, each as a WallAndInteger with the
        /// other wall first. Walls Revit joins Around onto wall are reported as Around, and walls
        /// that only come within tolerance are reported as Disconnected. Ends meeting near wall's
        /// own ends are left out, so L joins are not reported. An exception stops the scan and
        /// returns the joins found so far.
        /// </summary>
        public static List<WallAndInteger> GetTTypeConnectionsFromWall(Document doc, Wall wall, double verticalStudB)
        {
            var result = new List<WallAndInteger>();

            try
            {
                Curve lc = LocationUtils.GetLocationCurveCurve(wall);
                double allowedOffset = GetAllowedOffset(wall);

                // The result can include wall itself, since its own box lies inside the search
                // outline.
                var nearWallsByBbox = GetNearWallsByBbox(doc, wall, allowedOffset);
                foreach (Element el in nearWallsByBbox)
                {
                    Wall connectingWall0 = el as Wall;
                    if (connectingWall0 != null)
                    {
                        int wall0ConnectingWallEndNr = 0;
                        int connectingWall0ConnectingWallEndNr = 0;
                        WallConnectionType cnType; Wall cn; Wall cnTo;

                        bool connectionValid = WallCoreConnectionUtilities.IsConnectionValidAgainstRules(wall, connectingWall0, verticalStudB);
                        if (connectionValid && DisconnectedEndsJoinRules.IsDisconnectedTJoinAllowed(connectingWall0))
                        {
                            // With the T-join check, an Around join counts only when the other
                            // wall's end lands at least a connector width inside wall's span. A
                            // join failing the check returns false and is measured geometrically
                            // below.
                            if(ConnectingByEndsCallOnlyPrechecked(wall, connectingWall0, out wall0ConnectingWallEndNr, out connectingWall0ConnectingWallEndNr,
                                out cnType, out cn, out cnTo, true))
                            {
                                //check for end connections
                                if(cnType == WallConnectionType.Around && cnTo.Id == wall.Id)
                                {
                                    // Around with cnTo being wall means connectingWall0's end
                                    // lists wall but wall does not list it back, so the last end
                                    // number passed here is -1.
                                    result.Add(
                                        new WallAndInteger(
                                            connectingWall0, wall, WallConnectionType.Around, 
                                            WallJoinType.F, WallJoinType.F, WallJoinType.F, 
                                            connectingWall0ConnectingWallEndNr, 
                                            wall0ConnectingWallEndNr));
                                }
                                // Every wall that passes the by-ends check stops here, whether it
                                // was added or not, so it is never also reported as Disconnected.
                                continue;
                            }

                            Curve cc0 = LocationUtils.GetLocationCurveCurve(connectingWall0);
                            Plane pl = PlaneUtils.NewPlane(VectorUtils.GetWallNormal(connectingWall0,false), cc0.GetEndPoint(0));
                            XYZ intersection = IntersectionUtils.LinePlaneIntersection(pl, lc.GetEndPoint(0), lc.GetEndPoint(1));
                            if (intersection != null)
                            {
                                bool isOnCurve = CurveUtils.IsPointOnCurve(lc, intersection);
                                if (isOnCurve)
                                {
                                    // Heights are checked only in this geometric case;
                                    // Revit-joined walls are taken without this test.
                                    bool heightsValid = WallCoreConnectionUtilities.IsConnectedWallsHeightsValid(wall, connectingWall0);
                                    if(heightsValid)
                                    {                                 
                                        double connectionOffset = 0.0;
                                        int touchingEndNr = 0;
                                        if (cc0.GetEndPoint(0).DistanceTo(intersection) <
                                                    cc0.GetEndPoint(1).DistanceTo(intersection))
                                        {
                                            connectionOffset = cc0.GetEndPoint(0).DistanceTo(intersection);
                                            touchingEndNr = 0;
                                        }
                                        else
                                        {
                                            connectionOffset = cc0.GetEndPoint(1).DistanceTo(intersection);
                                            touchingEndNr = 1;
                                        }
                                        // The distance from the hit to wall's nearer end; it must
                                        // exceed the L-join tolerance, so the T lands in the span
                                        // and not at a corner.
                                        var minCoreEndDistance = Math.Min(lc.GetEndPoint(0).DistanceTo(intersection), lc.GetEndPoint(1).DistanceTo(intersection));

                                        // Example, wall 0.5 ft wide and not the wood tool: crossed
                                        // 4 ft from its start by an end 0.3 ft away gives 0.3 ≤
                                        // 0.333333 and 4 > 0.333333, so the join is added. The
                                        // same end crossing 0.2 ft from the start is dropped as an
                                        // L join.
                                        if (DoubleUtilities.IsLessOrEqual(connectionOffset, allowedOffset) 
                                            && DoubleUtilities.IsMoreAndNotEqual(minCoreEndDistance, GetAllowedOffsetForNotConnectedLJoin(wall, connectingWall0)))
                                        {
                                            // touchingEndNr is the end of connectingWall0 nearest
                                            // the hit. The last number comes from the by-ends call
                                            // and is -1 when neither wall lists the other.
                                            result.Add(new WallAndInteger(connectingWall0, wall, WallConnectionType.Disconnected, 
                                                WallJoinType.F, WallJoinType.F, WallJoinType.F,
                                                touchingEndNr, 
                                                wall0ConnectingWallEndNr));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            return result;
        }
        /// <summary>
        /// Collects wall instances whose bounding boxes meet a box grown around wall, then keeps
        /// only walls whose type FrameHostTypesMegaConfig allows. If that type filter throws, the
        /// unfiltered list is returned; if anything before it throws, an empty list is returned.
        /// </summary>
        public static IList<Element> GetNearWallsByBbox(Document doc, Wall wall, double allowedOffset)
        {
            try
            {
                BoundingBoxXYZ bbox = wall.get_BoundingBox(null);
                var outline = BoundingBoxUtils.GetOutline(bbox);
                Curve lc = LocationUtils.GetLocationCurveCurve(wall);
                // Revit outlines are axis-aligned min/max boxes. The two points beside the start,
                // allowedOffset out along the wall normal each way, widen the box sideways to
                // reach walls within the tolerance.
                outline.AddPoint(CurveUtils.GetEndPoint(lc, 0) + VectorUtils.GetWallNormal(wall, false) * allowedOffset);
                outline.AddPoint(CurveUtils.GetEndPoint(lc, 0) + VectorUtils.GetWallNormal(wall, false).Negate() * allowedOffset);

                // Points 0.001 ft beyond each end along the curve direction catch walls that only
                // just touch an end.
                outline.AddPoint(CurveUtils.GetEndPoint(lc, 0) + VectorUtils.GetVectorOfCurve(lc).Negate() * 0.001);
                outline.AddPoint(CurveUtils.GetEndPoint(lc, 1) + VectorUtils.GetVectorOfCurve(lc) * 0.001);

                // Bounding-box intersection is only a coarse pre-filter; the callers run the exact
                // geometric tests.
                BoundingBoxIntersectsFilter boxFilter = new BoundingBoxIntersectsFilter(outline);
                FilteredElementCollector wallsColl = new FilteredElementCollector(doc);
                var result = wallsColl.OfCategory(BuiltInCategory.OST_Walls).
                    WhereElementIsNotElementType().WherePasses(boxFilter).
                    ToList();

                try
                {
                    System.Func<Element, bool> allowed = (e) =>
                    {
                        var w = e as Wall;
                        return w != null && FrameHostTypesMegaConfig.IsWallTypeAllowed(w.WallType);
                    };

                    result.RemoveAll(x => !allowed(x));
                }
                catch { }
                return result;
            }
            catch { }

            return new List<Element>();
        }
        /// <summary>
        /// Pairs T joins whose wall0 core-layer curves intersect, flags the first of each pair as a
        /// cross join, and returns the joins in input order with the partner left out. Example: for
        /// A, B, C where only A and B intersect, A is flagged with B, B is skipped as processed and
        /// C is kept, giving A then C. Null input gives an empty list; an exception returns the
        /// joins added so far.
        /// </summary>
        public static List<WallAndInteger> CombineCrossTTypeJoins(List<WallAndInteger> tTypeJoins)
        {
            var result = new List<WallAndInteger>();
            try
            {
                if (tTypeJoins != null)
                {
                    var intersectingCurves = new List<TJoinCrossMember>();

                    foreach (var crossJoinInfo in tTypeJoins)
                    {
                        double paramA;
                        Curve C = crossJoinInfo._wall0.GetCoreLayerCurve(out paramA);
                        intersectingCurves.Add(new TJoinCrossMember(paramA, C, crossJoinInfo));
                    }

                    var crossJoins = new List<List<TJoinCrossMember>>();
                    var processedIndeces = new List<int>();
                    for (int i = 0; i < intersectingCurves.Count; i++)
                    {
                        bool add = false;
                        // Only later indexes are tried and the scan stops at the first partner. A
                        // join taken as a partner can still start its own pair with a later join,
                        // and is then added itself.
                        for (int j = i + 1; j < intersectingCurves.Count; j++)
                        {
                            if (intersectingCurves[i].IsIntersecting(intersectingCurves[j]))
                            {
                                crossJoins.Add(new List<TJoinCrossMember> { intersectingCurves[i], intersectingCurves[j] });

                                intersectingCurves[i].Info.IsCrossJoin = true;
                                intersectingCurves[i].Info.CrossJoins = new List<TJoinCrossMember> { intersectingCurves[i], intersectingCurves[j] };

                                processedIndeces.Add(i); processedIndeces.Add(j);


                                result.Add(intersectingCurves[i].Info);
                                add = true;
                                break;
                            }
                        }
                        // A join that found no partner and was not taken as an earlier join's
                        // partner is kept unflagged.
                        if(!processedIndeces.Contains(i))
                        {
                            result.Add(intersectingCurves[i].Info);
                        }
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Reads both walls' Revit join lists to tell how they meet. If each lists the other at an
        /// end, the result is EndToEnd. If only one does, the result is Around, with that wall as
        /// connector and the other as connectsTo. If neither does, it returns false with both ends
        /// -1. The end out values hold the end where each wall lists the other, or -1. The hard
        /// casts throw if a wall's Location is not a LocationCurve.
        /// </summary>
        public static bool ConnectingByEndsCallOnlyPrechecked(Wall wall0, Wall wall1, 
           out int wall0End, out int wall1End, out WallConnectionType wtc,
           out Wall connector, out Wall connectsTo,
           bool applyTJoinValidCheck = false)
        {
            connector = null;
            connectsTo = null;
            wtc = WallConnectionType.EndToEnd;
            wall0End = -1;
            wall1End = -1;
            LocationCurve lc0 = (LocationCurve)(wall0.Location);
            LocationCurve lc1 = (LocationCurve)(wall1.Location);

            bool wall0ListsWall1 = false;
            bool wall1ListsWall0 = false;
            // The break leaves only the inner loop, so a wall listing the other at both ends
            // reports end 1.
            for (int k = 0; k < 2; k++)
            {
                ElementArray ca = lc0.get_ElementsAtJoin(k);
                foreach (Element el in ca)
                {
                    if (el.Id == wall1.Id)
                    {
                        wall0End = k;
                        wall0ListsWall1 = true;
                        break;
                    }
                }
            }
            for (int k = 0; k < 2; k++)
            {
                ElementArray ca = lc1.get_ElementsAtJoin(k);
                foreach (Element el in ca)
                {
                    if (el.Id == wall0.Id)
                    {
                        wall1End = k;
                        wall1ListsWall0 = true;
                        break;
                    }
                }
            }

            if (wall0ListsWall1 && wall1ListsWall0)
            {
                wtc = WallConnectionType.EndToEnd;
                return true;
            }
            else if (wall0ListsWall1 || wall1ListsWall0)
            {
                wtc = WallConnectionType.Around;
                if (wall0ListsWall1)
                {
                    connector = wall0;
                    connectsTo = wall1;
                }
                else
                {
                    connector = wall1;
                    connectsTo = wall0;
                }

                // A failed T-join check returns false with connector and connectsTo cleared, while
                // wtc stays Around and the end numbers keep their values.
                if(applyTJoinValidCheck && !IsTJoinValidEndToEndConnection(connectsTo, connector))
                {
                    connector = null;
                    connectsTo = null;
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts the join when an end of connector's curve lies on connectsTo's curve at least
        /// connector's width from connectsTo's nearer end; end 0 is used when both ends lie on it.
        /// Example: connectsTo 10 ft long and connector 0.5 ft wide ending 3 ft along it gives
        /// min(3, 7) = 3 ≥ 0.5, true; ending 0.2 ft along it gives false.
        /// </summary>
        private static bool IsTJoinValidEndToEndConnection(Wall connectsTo, Wall connector)
        {
            // Both curves are projected onto the plane z = 0, so walls at different heights are
            // compared in plan.
            Plane projectionPlane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);

            Curve projectedC = ProjectionUtils.CurveProjectionOnPlane(LocationUtils.GetLocationCurveCurve(connectsTo), projectionPlane);
            Curve projectedStudC = ProjectionUtils.CurveProjectionOnPlane(LocationUtils.GetLocationCurveCurve(connector), projectionPlane);

            bool IsOnCurve0 = CurveUtils.IsPointOnCurve(projectedC, projectedStudC.GetEndPoint(0));
            bool IsOnCurve1 = CurveUtils.IsPointOnCurve(projectedC, projectedStudC.GetEndPoint(1));

            bool IsOnCurve = IsOnCurve0 || IsOnCurve1;
            if (IsOnCurve)
            {
                double nearerEndDistance = 0;
                if (IsOnCurve0)
                {
                    nearerEndDistance = DoubleUtilities.GetMin(new double[] {
                                                     projectedStudC.GetEndPoint(0).DistanceTo(projectedC.GetEndPoint(0)),
                                                     projectedStudC.GetEndPoint(0).DistanceTo(projectedC.GetEndPoint(1))
                                                     });
                }
                else
                {
                    nearerEndDistance = DoubleUtilities.GetMin(new double[] {
                                                     projectedStudC.GetEndPoint(1).DistanceTo(projectedC.GetEndPoint(0)),
                                                     projectedStudC.GetEndPoint(1).DistanceTo(projectedC.GetEndPoint(1))
                                                     });
                }
                if (DoubleUtilities.IsMoreOrEqual(nearerEndDistance, connector.Width))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// List variant: builds a candidate for each pretender the same way as the pair overload,
        /// keeps those whose Wall0End equals neededWallEndNr, and picks one. A single survivor is
        /// taken as is; with more, a neighbour perpendicular to wall0 is preferred, else the first
        /// survivor. Returns false when none survives, leaving the out values as the loop last set
        /// them.
        /// </summary>
        public static bool ConnectingByEndsCallOnlyPrechecked(Wall wall0, List<Wall> wallPretenders, 
            int neededWallEndNr,
            out int wall0End,
            out int wall1End, out WallConnectionType wtc,
            out Wall connector, out Wall connectsTo, out Wall neighbourWall,
            bool applyTJoinValidCheck = false)
        {
            var tempInfos = new List<WalConnectionTempInfo>();

            connector = null;
            connectsTo = null;
            wtc = WallConnectionType.EndToEnd;
            wall0End = -1;
            wall1End = -1;
            neighbourWall = null;

            foreach(var wall1Item in wallPretenders)
            {
                LocationCurve lc0 = (LocationCurve)(wall0.Location);
                LocationCurve lc1 = (LocationCurve)(wall1Item.Location);
                wall1End = -1;

                bool wall0ListsWall1 = false;
                bool wall1ListsWall0 = false;
                for (int k = 0; k < 2; k++)
                {
                    ElementArray ca = lc0.get_ElementsAtJoin(k);
                    foreach (Element el in ca)
                    {
                        if (el.Id == wall1Item.Id)
                        {
                            wall0End = k;
                            wall0ListsWall1 = true;
                            break;
                        }
                    }
                }
                for (int k = 0; k < 2; k++)
                {
                    ElementArray ca = lc1.get_ElementsAtJoin(k);
                    foreach (Element el in ca)
                    {
                        if (el.Id == wall0.Id)
                        {
                            wall1End = k;
                            wall1ListsWall0 = true;
                            break;
                        }
                    }
                }

                if (wall0ListsWall1 && wall1ListsWall0)
                {
                    wtc = WallConnectionType.EndToEnd;
                    tempInfos.Add(new WalConnectionTempInfo
                    {
                        Wall0End = wall0End,
                        Wall1End = wall1End,
                        Wtc = wtc,
                        NeighbourWall = wall1Item
                    });
                }
                else if (wall0ListsWall1 || wall1ListsWall0)
                {
                    wtc = WallConnectionType.Around;

                    // Stays -1 when only the pretender lists wall0, so such Around candidates are
                    // dropped by the end filter unless neededWallEndNr is -1.
                    int connectsToEndNr = -1;
                    if (wall0ListsWall1)
                    {
                        connector = wall0;
                        connectsTo = wall1Item;
                        connectsToEndNr = wall0End;
                    }
                    else
                    {
                        connector = wall1Item;
                        connectsTo = wall0;
                    }

                    if (applyTJoinValidCheck)
                    {
                        // With the T-join check, candidates failing it are not recorded at all.
                        if (IsTJoinValidEndToEndConnection(connectsTo, connector))
                        {
                            tempInfos.Add(new WalConnectionTempInfo
                            {
                                Wall0End = connectsToEndNr,
                                Wall1End = wall1End,
                                Wtc = wtc,
                                Connector = connector,
                                ConnectsTo = connectsTo,
                                NeighbourWall = wall1Item
                            });
                        }
                    }
                    else
                    {
                        tempInfos.Add(new WalConnectionTempInfo
                        {
                            Wall0End = connectsToEndNr,
                            Wall1End = wall1End,
                            Wtc = wtc,
                            Connector = connector,
                            ConnectsTo = connectsTo,
                            NeighbourWall = wall1Item
                        });
                    }
                }
            }

            //remove item not related to local z0
            tempInfos = tempInfos.Where(x => x.Wall0End == neededWallEndNr).ToList();

            if (tempInfos.Any())
            {
                if (tempInfos.Count == 1)
                {
                    wall0End = tempInfos[0].Wall0End;
                    wall1End = tempInfos[0].Wall1End;
                    wtc = tempInfos[0].Wtc;
                    connector = tempInfos[0].Connector;
                    connectsTo = tempInfos[0].ConnectsTo;
                    neighbourWall = tempInfos[0].NeighbourWall;

                    return true;
                }
                else
                {
                    XYZ currentLcVec = LocationUtils.GetVectorOfElementLocationCurve(wall0);

                    // With exactly two survivors, both perpendicular to wall0 and unequal by
                    // IsVectorsEqual, FirstOrDefault returns tempInfos[0]. It is reported as
                    // Around with wall0 as connector, even if its candidate was end-to-end.
                    if(tempInfos.Count == 2 
                        && VectorUtils.IsVectorsPerpendicular(currentLcVec, LocationUtils.GetVectorOfElementLocationCurve(tempInfos[0].NeighbourWall))
                        && VectorUtils.IsVectorsPerpendicular(currentLcVec, LocationUtils.GetVectorOfElementLocationCurve(tempInfos[1].NeighbourWall))
                        && !VectorUtils.IsVectorsEqual(LocationUtils.GetVectorOfElementLocationCurve(tempInfos[0].NeighbourWall), LocationUtils.GetVectorOfElementLocationCurve(tempInfos[1].NeighbourWall)))
                    {
                        var perpendicularInfo = tempInfos.FirstOrDefault(x => VectorUtils.IsVectorsPerpendicular(currentLcVec, LocationUtils.GetVectorOfElementLocationCurve(x.NeighbourWall)));

                        wall0End = perpendicularInfo.Wall0End;
                        wall1End = perpendicularInfo.Wall1End;
                        wtc = WallConnectionType.Around;
                        connector = wall0;
                        connectsTo = perpendicularInfo.NeighbourWall;
                        neighbourWall = perpendicularInfo.NeighbourWall;
                        return true;
                    }

                    // Otherwise the first perpendicular survivor wins, or else the first survivor,
                    // and its own recorded type, connector and connectsTo are returned.
                    var info = tempInfos.FirstOrDefault(x => VectorUtils.IsVectorsPerpendicular(currentLcVec, LocationUtils.GetVectorOfElementLocationCurve(x.NeighbourWall)));
                    if(info == null)
                    {
                        info = tempInfos.FirstOrDefault();
                    }
                    wall0End = info.Wall0End;
                    wall1End = info.Wall1End;
                    wtc = info.Wtc;
                    connector = info.Connector;
                    connectsTo = info.ConnectsTo;
                    neighbourWall = info.NeighbourWall;
                    return true;
                }
            }

            return false;
        }
    }
}
