/*
 * Works out where one wall's core line should start and end once the walls joined at each end are
 * taken into account, and how far V-joined ends must be lengthened. The constructor gets join info
 * for both ends from WallCoreConnectionUtilities. It sorts each end into 90-degree, V or other,
 * takes stud widths from the frame's side family symbols and reads whether each end is cut by its
 * connection angle. It then computes the core points and the V lengthening values. Results are
 * exposed as properties. The two WallJoinInfo objects are changed in place (SetV, LengthenV,
 * LengthenAnalyticalLines and the VJoinData fields), so callers read the adjusted values from
 * CoreStartInfo and CoreEndInfo. Many frame lookups sit inside empty catch blocks, so failures
 * fall back to defaults.
 */
using System;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;

using Autodesk.Revit.DB;

using DallaZo.ElementUtils;
using DallaZo.Geometry;
using DallaZo.Revit.FramingExtensions4D.Classes.Profile;
using DallaZo.Revit.FramingExtensions4D.FramingJoins.JoinTypes;
using DallaZo.Revit.FramingExtensions4D.Frame;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FrameEnds;
using DallaZo.Revit.FramingExtensions4D.FramingJoins;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    #region Core Connection Data
    
    public class CoreConnectionInfo
    {
        /// <summary>
        /// These hold the out-point from GetWallJoinCoreToCorePoint. For a V join, the distance
        /// from the matching CoreStart/CoreEnd becomes LengthenV.
        /// </summary>
        XYZ _realCoreStart;
        XYZ _realCoreEnd;
        /// <summary>
        /// Gets or sets the endpoint of the 
        /// adjusted core of a wall, not the true line based centre
        /// </summary>
        public XYZ RealCoreStart
        {
            get { return _realCoreStart; }
            set { _realCoreStart = value; }
        }
        /// <summary>
        /// Gets or sets the endpoint of the 
        /// adjusted core of a wall, not the true line based centre
        /// </summary>
        public XYZ RealCoreEnd
        {
            get { return _realCoreEnd; }
            set { _realCoreEnd = value; }
        }

        private bool _isCoreStart90DegreeConnection;
        /// <summary>
        /// True for 90 deg wall connections
        /// </summary>
        public bool IsCoreStart90DegreeConnection
        {
            get
            {
                return _isCoreStart90DegreeConnection;
            }
            set { _isCoreStart90DegreeConnection = value; }
        }

        private bool _isCoreEnd90DegreeConnection;
        /// <summary>
        /// True for 90 deg wall connections
        /// </summary>
        public bool IsCoreEnd90DegreeConnection
        {
            get
            {
                return _isCoreEnd90DegreeConnection;
            }
            set { _isCoreEnd90DegreeConnection = value; }
        }

        /// <summary>
        /// These are the same objects passed to the core-point calculation and later changed by the
        /// V-join adjustments.
        /// </summary>
        WallJoinInfo _coreStartInfo;
        WallJoinInfo _coreEndInfo;

        public WallJoinInfo CoreStartInfo
        {
            get { return _coreStartInfo; }
            set { _coreStartInfo = value; }
        }
        public WallJoinInfo CoreEndInfo
        {
            get { return _coreEndInfo; }
            set { _coreEndInfo = value; }
        }

        /// <summary>
        /// These hold the point returned by GetWallJoinCoreToCorePoint for each end.
        /// </summary>
        XYZ _coreStart;
        XYZ _coreEnd;

        public XYZ CoreStart
        {
            get { return _coreStart; }
            set { _coreStart = value; }
        }
        public XYZ CoreEnd
        {
            get { return _coreEnd; }
            set { _coreEnd = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public CoreConnectionInfo(Wall wall, HostObjectProfileInLayer walls0Profile, TotalFrame frame, double verticalStudB, double offset = 0,bool validForLenghtenAnalyticalLines=false,bool applyOffsets=true)
        {
            {
                this._isCoreStart90DegreeConnection = true;
                this._isCoreEnd90DegreeConnection = true;

                int startPt;
                int endPt;
                // Indices 0 and 1 swap when the framing direction differs from the location line
                // direction. This keeps "start" on the framing start side.
                GetWallStartEndPoints(wall, out startPt, out endPt);

                _coreStartInfo =
                    WallCoreConnectionUtilities.GetWallJoinTypeExtendedRefactored(
                        wall.Document,
                        wall,
                        walls0Profile,
                        startPt,
                        verticalStudB
                        );
                _coreEndInfo = WallCoreConnectionUtilities.GetWallJoinTypeExtendedRefactored(
                        wall.Document,
                        wall,
                        walls0Profile,
                        endPt,
                        verticalStudB
                        );

                // The first check (flag false) decides whether SetV runs. An end that is neither
                // 90 nor 0/180 degrees is turned into a V join. Both ends are checked again (flag
                // true) only after SetV, because SetV can change the join type that the check
                // reads.
                IsCoreStart90DegreeConnection =
               WallJoinInfo.Is90DegreeConnection(_coreStartInfo, false);
                if (!IsCoreStart90DegreeConnection && !WallJoinInfo.IsZeroOr180DegreeConnection(_coreStartInfo)) { _coreStartInfo.SetV(); }


                IsCoreEnd90DegreeConnection =
               WallJoinInfo.Is90DegreeConnection(_coreEndInfo, false);
                if (!IsCoreEnd90DegreeConnection && !WallJoinInfo.IsZeroOr180DegreeConnection(_coreEndInfo)) { _coreEndInfo.SetV(); }

                IsCoreStart90DegreeConnection =
               WallJoinInfo.Is90DegreeConnection(_coreStartInfo, true);

                IsCoreEnd90DegreeConnection =
               WallJoinInfo.Is90DegreeConnection(_coreEndInfo, true);

                //For four member wall V joins are handled in the "AddFirstAndLastSolidRefactoredFinalVersion" method
                //See the use of FourMemberVStudHelperClass
                if (WallJoinTypeUtils.IsVJoin(_coreEndInfo._wall0JoinType)) { IsCoreEnd90DegreeConnection = false; }
                // Forcing V ends to non-90 sends them into the V lengthening branches further
                // down.
                if (WallJoinTypeUtils.IsVJoin(_coreStartInfo._wall0JoinType)) { IsCoreStart90DegreeConnection = false; }

                // The widths start at zero, so they stay zero unless the frame lookup below
                // succeeds.
                double verticalStudHalfB = 0;

              double verticalStudWidth1 = verticalStudHalfB;
              double verticalStudWidth2 = verticalStudHalfB;

              double offset1 = offset;
              double offset2 = offset;

              // Ply thickness equals the offset argument and never changes after this. It is
              // passed to the core-point calculation and halved for the analytical-line
              // lengthening.
              double plyThickness1 = offset;
              double plyThickness2 = offset;

              {
                  try
                  {
                      // Side offsets are read only when applyOffsets is set and the frame has side
                      // segments. Stud width is twice the offset, so an offset of 0.1 gives a
                      // width of 0.2. An exception keeps the values from before the failing call.
                      if (frame != null && applyOffsets)
                      {
                          if (frame != null && frame.SideSegments != null && frame.SideSegments.Any())
                          {
                              offset1 = GetFrameSideFamilySymbolOffset(wall, walls0Profile, frame, _coreStartInfo._wall0JoinType, FrameSide.Left);
                              verticalStudWidth1 = offset1 * 2;

                              offset2 = GetFrameSideFamilySymbolOffset(wall, walls0Profile, frame, _coreEndInfo._wall0JoinType, FrameSide.Right);
                              verticalStudWidth2 = offset2 * 2;
                          }
                      }



                  }
                  catch { }

              }

              // The defaults are copied before the zero-offset reset, so the core-point
              // calculation still gets the frame-based widths. The reset widths only affect
              // LengthenAnalyticalLines.
              double verticalStudWidth1Default = verticalStudWidth1;
              double verticalStudWidth2Default = verticalStudWidth2;

              // With a zero offset, the offsets and widths used for lengthening are zeroed. A
              // default width is cleared only for an end whose end segment is a first virtual
              // beam.
              if (offset == 0)
              {
                  offset1 = offset2 = 0;

                  verticalStudWidth1 = verticalStudWidth2 = 0;
                  try
                  {
                      if (frame != null)
                      {
                          var leftEnd = frame.GetLeftEndFrameSegment();
                          if (leftEnd != null && FrameEndTypeUtils.IsFirstVirtualBeam(leftEnd.EndType))
                          {
                              verticalStudWidth1Default = 0;
                          }
                          var rightEnd = frame.GetRightEndFrameSegment();
                          if (rightEnd != null && FrameEndTypeUtils.IsFirstVirtualBeam(rightEnd.EndType))
                          {
                              verticalStudWidth2Default = 0;
                          }
                      }
                  }
                  catch { }
              }

                // Both flags start true, so a missing frame or a failed lookup treats the end as
                // cut by its connection angle.
                bool cutEndLeft = true;
                bool cutEndRight = true;

                if (frame != null)
                {

                    try
                    {

                        EndFrameSegment left = null;
                        try
                        {
                            left = frame.GetLeftEndFrameSegment();
                        }
                        catch { }

                        // With no left end segment, the connection config is chosen from the
                        // frame's default wall frame for this end's join type.
                        if (left == null)
                        {
                            cutEndLeft = EndFrameSegment
                                .PickConnectionConfig(
                                    frame.GetDefaultFrameInfo().DefaultWallFrame,
                                    _coreStartInfo._wall0JoinType
                                )
                                .PlatesSplitInfo.CutEndByConnectionAngle;

                        }
                        else
                        {
                            cutEndLeft = left.ConnectionConfig.PlatesSplitInfo.CutEndByConnectionAngle;
                        }
                    }
                    catch { }

                    try
                    {
                        EndFrameSegment right = null;
                        try
                        {
                            right = frame.GetRightEndFrameSegment();
                        }
                        catch { }
                        if (right == null)
                        {
                            cutEndRight = EndFrameSegment
                                .PickConnectionConfig(
                                    frame.GetDefaultFrameInfo().DefaultWallFrame,

                                    _coreEndInfo._wall0JoinType
                                )
                                .PlatesSplitInfo.CutEndByConnectionAngle;
                        }
                        else
                        {
                            cutEndRight = right.ConnectionConfig.PlatesSplitInfo.CutEndByConnectionAngle;
                        }
                    }
                    catch { }
                }

                double otherHalfHStart;
                double otherHalfHEnd;

                // The returned point is the adjusted core point. The out values give the real core
                // point and the other wall's half-height, which the non-mitred V adjustment uses.
                _coreStart =
                    WallCoreConnectionUtilities.GetWallJoinCoreToCorePoint(
                        _coreStartInfo,
                        walls0Profile,
                        IsCoreStart90DegreeConnection, out _realCoreStart, out otherHalfHStart, plyThickness1,verticalStudWidth1Default,validForLenghtenAnalyticalLines);
                _coreEnd =
                    WallCoreConnectionUtilities.GetWallJoinCoreToCorePoint(
                        _coreEndInfo,
                        walls0Profile,
                        IsCoreEnd90DegreeConnection, out _realCoreEnd, out otherHalfHEnd, plyThickness2, verticalStudWidth2Default, validForLenghtenAnalyticalLines);

                // For a V start, LengthenV is the gap between the adjusted and real points. When
                // plates run to the middle of the side, half the ply thickness is added; otherwise
                // half the stud width is taken off. For example, a gap of 0.5 with ply 0.1 gives
                // 0.55, and with width 0.2 gives 0.4.
                if (!IsCoreStart90DegreeConnection && WallJoinTypeUtils.IsVJoin(_coreStartInfo._wall0JoinType))
                {
                    _coreStartInfo.VJoinData.LengthenV = Math.Abs(_coreStart.DistanceTo(_realCoreStart));

                    if (GLOBAL_SETTINGS.TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE)
                    {
                        _coreStartInfo.LengthenAnalyticalLines = _coreStartInfo.VJoinData.LengthenV + (plyThickness1 / 2);
                    }
                    else
                    {
                        _coreStartInfo.LengthenAnalyticalLines = _coreStartInfo.VJoinData.LengthenV - (verticalStudWidth1 / 2);
                    }
                }
                if (!IsCoreEnd90DegreeConnection && WallJoinTypeUtils.IsVJoin(_coreEndInfo._wall0JoinType))
                {
                    _coreEndInfo.VJoinData.LengthenV = Math.Abs(_coreEnd.DistanceTo(_realCoreEnd));
                    if (GLOBAL_SETTINGS.TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE)
                    {
                        _coreEndInfo.LengthenAnalyticalLines = _coreEndInfo.VJoinData.LengthenV + (plyThickness2 / 2);
                    }
                    else
                    {
                        _coreEndInfo.LengthenAnalyticalLines = _coreEndInfo.VJoinData.LengthenV - (verticalStudWidth2 / 2);
                    }
                }
                // An end not cut by its connection angle gets zero lengthening, overriding the
                // values set above.
                if (!cutEndLeft)
                {
                    _coreStartInfo.VJoinData.LengthenV = 0;
                    _coreStartInfo.LengthenAnalyticalLines = 0;
                }

                if (!cutEndRight)
                {
                    _coreEndInfo.VJoinData.LengthenV = 0;
                    _coreEndInfo.LengthenAnalyticalLines = 0;
                }

                // This runs last so that non-mitred V ends can reset and recompute what was set
                // above. The cut flags are passed as the to-middle-of-side flags, and the ply
                // thicknesses as the b values.
                MakeVJoinsNonMitteredIfNeeded(frame, plyThickness1, plyThickness2, cutEndLeft, cutEndRight,otherHalfHStart,otherHalfHEnd);
            }
        }

        /// <summary>
        /// Returns 0 and 1 as the start and end indices, swapped when the framing direction does
        /// not match the location line vector.
        /// </summary>
        public static void GetWallStartEndPoints(Wall wall, out int start, out int end)
        {
            start = 0;
            end = 1;

            if (!wall.GetHostObjectStartToEndDirectionFraming().IsAlmostEqualTo(wall.GetVectorOfElementLocationLine()))
            {
                start = 1;
                end = 0;
            }
        }

        /// <summary>
        /// Does nothing without a frame. The start end and the end end use separate routines, which
        /// differ in the widths they feed to the push-distance and V-delta calculations.
        /// </summary>
        void MakeVJoinsNonMitteredIfNeeded(TotalFrame totalWallFrame, double bCoreEndPointNotNulified, double bCoreEndNotNulifieed,bool TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_start, bool TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_end, double otherHalfHStart, double otherHalfHEnd)
        {
            if (totalWallFrame != null)
            {
                MakeVJoinsNonMitteredIfNeeded(otherHalfHStart,totalWallFrame, bCoreEndPointNotNulified,TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_start, _coreStartInfo);
                MakeVJoinsNonMitteredIfNeededXX(otherHalfHEnd,totalWallFrame, bCoreEndNotNulifieed,TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_end, _coreEndInfo);
            }
        }

        /// <summary>
        /// Handles the end of the wall. It acts only on a non-mitred V join and first sets all four
        /// lengthening values to zero. In a wood tool with the flag set, it then sets LengthenV to
        /// the first push distance and LengthenSolidV from the V move delta.
        /// </summary>
        private void MakeVJoinsNonMitteredIfNeededXX(double otherHalfH,TotalFrame frame, double bCoreEndPointNotNulified, bool TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_end, WallJoinInfo coreEndPointInfo)
        {
            if (coreEndPointInfo.IsVJoinAndNonMittered())
            {
                coreEndPointInfo.LengthenAnalyticalLines = 0;
                coreEndPointInfo.VJoinData.LengthenV = 0;
                coreEndPointInfo.VJoinData.LengthenSolidV = 0;
                coreEndPointInfo.VJoinData.LengthenPlateVOpposite = 0;

                if (GLOBAL_STATE.IsWoodTool() & TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_end)
                {
                    bool isMirrored = true;

                    var h = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.CreateUpdate.Common.PlateFrameExtensionUtils.GetBottom_Plate_h(frame);
                    // The stud width is twice the other wall's half-height, and the plate
                    // half-width comes from the bottom plate h.
                    var bTotal = otherHalfH * 2;//vstud width
                    var halfBottomPlateWidth = h / 2;

                    double angleBetweenWalls;
                    double innerAngleBetweenWalls;
                    coreEndPointInfo.GetAngleBetweenWalls(out angleBetweenWalls, out innerAngleBetweenWalls);

                    // Both push distances are computed; the last argument selects the side (false
                    // or true).
                    var pushDistanceEnd0 = coreEndPointInfo.GetPushDistanceForVConnection(otherHalfH, bCoreEndPointNotNulified, isMirrored, halfBottomPlateWidth, innerAngleBetweenWalls, angleBetweenWalls, false);
                    var pushDistanceEnd1 = coreEndPointInfo.GetPushDistanceForVConnection(otherHalfH, bCoreEndPointNotNulified, isMirrored, halfBottomPlateWidth, innerAngleBetweenWalls, angleBetweenWalls, true);

                    var joinAngle = coreEndPointInfo.AngleBetweenWalls / 2;
                    var t0 = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.RecalculateJoinAngleT(joinAngle);
                    // The t0 passed to CalculateVMoveDelta is twice the inner angle between the
                    // walls.
                    t0 = innerAngleBetweenWalls * 2;

                    var vMembersSubtractionR = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.CalculateVMoveDelta(t0, bTotal, coreEndPointInfo._wall0JoinType,false);
                    var vResetSubtractionR = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.CalculateVMoveDelta(t0, h, coreEndPointInfo._wall0JoinType,true);

                    if (!TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_end)
                    {
                        if (WallJoinTypeUtils.IsFVJoin(coreEndPointInfo._wall0JoinType))
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = pushDistanceEnd0 - vMembersSubtractionR;
                            coreEndPointInfo.VJoinData.LengthenPlateVOpposite = Math.Sqrt(Math.Pow(Math.Abs(vResetSubtractionR), 2) - Math.Pow(halfBottomPlateWidth, 2)) + bCoreEndPointNotNulified / 2;
                        }
                        else
                        {
                            var pushDistanceEnd1R = vMembersSubtractionR;
                            coreEndPointInfo.VJoinData.LengthenSolidV = Math.Sqrt(Math.Pow(pushDistanceEnd1R, 2) - Math.Pow(halfBottomPlateWidth, 2)) + bCoreEndPointNotNulified / 2;
                            coreEndPointInfo.VJoinData.LengthenPlateVOpposite = pushDistanceEnd1 - vResetSubtractionR;    
                        }
                    }
                    else
                    {
                        coreEndPointInfo.VJoinData.LengthenV = pushDistanceEnd0;

                        // The absolute value makes the join kind alone set the sign: FV joins get
                        // the negative delta and other V joins the positive one. For example, a
                        // delta of -0.3 gives -0.3 for FV and 0.3 otherwise.
                        vMembersSubtractionR = Math.Abs(vMembersSubtractionR);

                        if (WallJoinTypeUtils.IsFVJoin(coreEndPointInfo._wall0JoinType))
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = -vMembersSubtractionR;
                        }
                        else
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = vMembersSubtractionR;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the start of the wall with the same reset-then-recompute steps as the end
        /// routine. Here the plate half-width and the reset delta come from the frame's current
        /// layer width, and the members delta from twice otherHalfH.
        /// </summary>
        void MakeVJoinsNonMitteredIfNeeded(double otherHalfH,TotalFrame frame, double bCoreEndPointNotNulified, bool TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_start, WallJoinInfo coreEndPointInfo)
        {
            if (coreEndPointInfo.IsVJoinAndNonMittered())
            {
                coreEndPointInfo.LengthenAnalyticalLines = 0;
                coreEndPointInfo.VJoinData.LengthenV = 0;
                coreEndPointInfo.VJoinData.LengthenSolidV = 0;
                coreEndPointInfo.VJoinData.LengthenPlateVOpposite = 0;

                if (GLOBAL_STATE.IsWoodTool() & TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_start)
                {
                    bool isMirrored = true;

                    var bTotal = frame.GetCurrentLayerWidth();
                    var bTotalXX = otherHalfH * 2;
                    var halfBottomPlateWidth = bTotal / 2;

                    double angleBetweenWalls;
                    double innerAngleBetweenWalls;
                    coreEndPointInfo.GetAngleBetweenWalls(out angleBetweenWalls, out innerAngleBetweenWalls);
                    var pushDistanceEnd0 = coreEndPointInfo.GetPushDistanceForVConnection(otherHalfH, bCoreEndPointNotNulified, isMirrored, halfBottomPlateWidth, innerAngleBetweenWalls, angleBetweenWalls, false);
                    var pushDistanceEnd1 = coreEndPointInfo.GetPushDistanceForVConnection(otherHalfH, bCoreEndPointNotNulified, isMirrored, halfBottomPlateWidth, innerAngleBetweenWalls, angleBetweenWalls, true);

                    var joinAngle = coreEndPointInfo.AngleBetweenWalls / 2;
                    var t0 = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.RecalculateJoinAngleT(joinAngle);
                    t0 = innerAngleBetweenWalls * 2;

                    var vMembersSubtractionL = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.CalculateVMoveDelta(t0, bTotalXX, coreEndPointInfo._wall0JoinType,false);
                    var vResetSubtractionL = DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomVJoinExtender.CalculateVMoveDelta(t0, bTotal, coreEndPointInfo._wall0JoinType,true);

                    if (!TOP_BOTTOM_PLATES_TO_MIDDLE_OF_SIDE_FOR_V_JOINS_start)
                    {
                        if (WallJoinTypeUtils.IsFVJoin(coreEndPointInfo._wall0JoinType))
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = pushDistanceEnd0 - vMembersSubtractionL;
                            coreEndPointInfo.VJoinData.LengthenPlateVOpposite = Math.Sqrt(Math.Pow(Math.Abs(vResetSubtractionL), 2) - Math.Pow(halfBottomPlateWidth, 2)) + bCoreEndPointNotNulified / 2;
                        }
                        else
                        {
                            var pushDistanceEnd1L = vMembersSubtractionL;
                            coreEndPointInfo.VJoinData.LengthenSolidV = Math.Sqrt(Math.Pow(pushDistanceEnd1L, 2) - Math.Pow(halfBottomPlateWidth, 2)) + bCoreEndPointNotNulified / 2;
                            coreEndPointInfo.VJoinData.LengthenPlateVOpposite = pushDistanceEnd1 + vResetSubtractionL;
                        }
                    }
                    else
                    {
                        // Only LengthenV and LengthenSolidV are set here; LengthenAnalyticalLines
                        // and LengthenPlateVOpposite stay at the zero set above.
                        coreEndPointInfo.VJoinData.LengthenV = pushDistanceEnd0;

                        vMembersSubtractionL = Math.Abs(vMembersSubtractionL);

                        if (WallJoinTypeUtils.IsFVJoin(coreEndPointInfo._wall0JoinType))
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = -vMembersSubtractionL;
                        }
                        else
                        {
                            coreEndPointInfo.VJoinData.LengthenSolidV = vMembersSubtractionL;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the side offset for one frame side. If the frame has more than one side segment
        /// and the segment on that side has the same join type, the offset comes from
        /// FrameEndUtils. Otherwise it comes from the default wall frame for the join type. It
        /// returns 0 if both lookups throw.
        /// </summary>
        public static double GetFrameSideFamilySymbolOffset(HostObject frameHost, HostObjectProfileInLayer walls0Profile, TotalFrame frame, WallJoinType joinType,FrameSide frameSide)
        {
            try
            {
                if (frame != null && frame.SideSegments != null && frame.SideSegments.Count > 1)
                {
                    var segment = frame.SideSegments.FirstOrDefault(x => x.Side == frameSide);

                    if (segment != null && segment.JoinType == joinType)
                    {
                        return FrameEndUtils.GetSideFamilySymbolOffset(frameSide, frame, walls0Profile, frameHost.Document, 0);
                    }
                }
            }
            catch { }

            try
            {
                // A null frame makes this throw, and the catch below turns that into the 0 result.
                return frame.DefaultFrameInfo.DefaultWallFrame.GetSideFamilySymbolOffset(joinType, frameHost.Document, walls0Profile, frame);
            }
            catch { }


            return 0;
        }
    }

    #endregion
}
