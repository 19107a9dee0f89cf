/*
 * Computes, for every item of a custom framing connection, where it sits relative to a join
 * origin: an offset along the current wall's x axis and a separate offset across the layer along
 * the y axis. AnalyzeEnd and AnalyzeT first store the axes and the connection context in fields.
 * That context is the direction toward the connecting element, the connecting layer width and, for
 * a wall end, the connecting wall's core faces. They then walk the definition's groups in order.
 * Each item's x position is derived from where the previous item ended, and groups placed against
 * side 1 read back the spans recorded for earlier groups. AnalyzeZZ repeats the walk and also
 * records start, mid and end points, but it relies on axes set by an earlier call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DallaZo.CompoundStructureExtensions.Utilities;
using DallaZo.Geometry;
using DallaZo.Geometry.Comparers;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Symbols;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.WorkshopDrawings.Model;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins
{
    /// <summary>
    /// Holds per-call state in mutable fields (axes, connecting width, core planes), so one
    /// instance should not be used for two analyses at the same time.
    /// </summary>
    public class CustomJoinAnalyzer
    {
        #region Fields

        /// <summary>
        /// Supplies the ordered groups (Definition.Items) that both analysis loops walk, and the
        /// first-item spacing.
        /// </summary>
        private readonly CustomConnectionBase _customConnection;
        /// <summary>
        /// Set only by the wall-manager constructor; when it is null, InitData(int) does nothing
        /// and no connecting wall is looked up.
        /// </summary>
        private readonly WallFramingManager _wallFramingManager;
        private readonly Document _doc;
        /// <summary>
        /// Applied to every x dimension returned by GetDimensionInXAxis; defaults to identity in
        /// the constructor.
        /// </summary>
        private readonly Func<double, double> _xAxisDistanceTransform;
        /// <summary>
        /// Applied to y dimensions and once to the current layer width; defaults to identity.
        /// </summary>
        private readonly Func<double, double> _yAxisDistanceTransform;

        //layer width
        private readonly double _currentLayerWidth;

        //width that is used in symbol depth calculation
        private readonly double _currentLayerWidthForSymbolDepth;
        //layer width
        private double _connectingLayerWidth;

        //x axis = current wall`s direction
        private XYZ _xAxis;
        /// <summary>
        /// Across-the-layer direction; also the fallback for _externalToConnectionAxis when no
        /// connecting wall is found.
        /// </summary>
        private XYZ _yAxis;

        //external to connection axis is used to rotate blocks
        //to create Z structures for example
        private XYZ _externalToConnectionAxis;

        /// <summary>
        /// Stays null until an AnalyzeEnd call finds a connecting wall. It is never cleared
        /// afterwards, so later analyses on the same instance reuse it.
        /// </summary>
        private TwoBoundingPlanes _connectingCorePlanes;
        
        /// <summary>
        /// When set, it replaces the whole y dimension rule, including the y distance transform.
        /// </summary>
        private  Func<CustomJoinItemWithType, FamilySymbolAndDimensionData , double> _yAxisSymbolSizeRecalculator = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Reads the layer width from the frame host profile and the document from the frame host,
        /// then chains to the general constructor; only this overload enables wall lookup.
        /// </summary>
        public CustomJoinAnalyzer(
            CustomConnectionBase customConnection,
            WallFramingManager wallFramingManager,
            Func<double, double> xAxisDistanceTransform = null,
            Func<double, double> yAxisDistanceTransform = null,
            IFamilySymbolAndDimensionDataProvider familySymbolAndDimensionProvider = null)
            : this(customConnection, wallFramingManager.FrameHostProfile.GetCurrentLayerWidth(),
                wallFramingManager.FrameHost.DirectFrameHost.Document, xAxisDistanceTransform, yAxisDistanceTransform, familySymbolAndDimensionProvider)

        {
            // Assigned after the chained constructor has run, because that constructor has no wall
            // manager parameter.
            _wallFramingManager = wallFramingManager;
        }

        /// <summary>
        /// Default provider, replaced in the constructor when a non-null provider is passed.
        /// </summary>
        public IFamilySymbolAndDimensionDataProvider FamilySymbolAndDimensionProvider = new FamilySymbolAndDimensionDataProvider();

        public CustomJoinAnalyzer(CustomConnectionBase customConnection,
            double currentLayerWidth,
             Document doc,
             Func<double, double> xAxisDistanceTransform = null,
            Func<double, double> yAxisDistanceTransform = null,
        IFamilySymbolAndDimensionDataProvider familySymbolAndDimensionProvider = null
            )

        {
            _customConnection = customConnection;
            _currentLayerWidth = currentLayerWidth;
            // Keeps the untransformed width, because symbol lookup works in model size while
            // positions use the transformed width.
            _currentLayerWidthForSymbolDepth = currentLayerWidth;
            _doc = doc;
            _xAxisDistanceTransform = xAxisDistanceTransform;
            _yAxisDistanceTransform = yAxisDistanceTransform;

            if (_xAxisDistanceTransform == null) _xAxisDistanceTransform = dist => dist;
            if (_yAxisDistanceTransform == null) _yAxisDistanceTransform = dist => dist;
            // From here on, _currentLayerWidth is in transformed y units. Example: with a
            // transform that halves distances, a 0.2 layer gives 0.1 for positioning, but symbol
            // depth still sees 0.2.
            _currentLayerWidth = _yAxisDistanceTransform(_currentLayerWidth);

            if (familySymbolAndDimensionProvider != null) FamilySymbolAndDimensionProvider = familySymbolAndDimensionProvider;
        }

        /// <summary>
        /// Call this before an analysis to make GetDimensionInYAxis use a custom size for every
        /// item.
        /// </summary>
        public void SetYAxisSymbolSizeRecalculator(Func<CustomJoinItemWithType, FamilySymbolAndDimensionData, double> yAxisSymbolSizeRecalculator)
        {
            _yAxisSymbolSizeRecalculator = yAxisSymbolSizeRecalculator;
        }
        /// <summary>
        /// Can be preset for AnalyzeEnd when no wall context exists. InitData overwrites it
        /// whenever it runs its wall or T branch.
        /// </summary>
        public XYZ ExternalToConnectionAxis
        {
            get { return _externalToConnectionAxis; }
            set { _externalToConnectionAxis = value;}
        }


        #endregion Constructors

        //determins if we are connecting to wall
        private void InitData(int wallEnd)
        {
            // Runs only for a host whose parent is a Wall and a real end (wallEnd -1 skips it).
            // Otherwise the external axis and connecting width keep their earlier values.
            if (_wallFramingManager?.FrameHost.ParentHost is Wall && wallEnd != -1)
            {
                var mainWall = _wallFramingManager.FrameHost.ParentHost as Wall;
                Wall connectingWall = null;

                // 0.03 is the stud width that the core of a wall joined at this end must hold.
                _externalToConnectionAxis = WallConnectionUtilities.GetVectorOfConnectingWall(mainWall, wallEnd, 0.03, out connectingWall);
                if (connectingWall != null)
                {
                    // Only the out width is kept; it becomes the span that
                    // Internal/External/Center side 2 positions measure across.
                    _wallFramingManager.FrameHostProfile.GetCurrentLayerCurve(connectingWall, out _connectingLayerWidth);

                    double width;
                    var coreLayerCurve = HostObjectProfileUtilities.GetCoreLayerCurve(connectingWall, out width);
                    // Builds two planes on either face of the connecting wall's core: each passes
                    // through the core curve start moved half the core width along the wall
                    // orientation, with normals pointing away from each other.
                    _connectingCorePlanes = new TwoBoundingPlanes();
                    _connectingCorePlanes.Plane1 = PlaneUtils.NewPlane(connectingWall.Orientation,
                        coreLayerCurve.GetEndPoint(0) + connectingWall.Orientation * width / 2);
                    _connectingCorePlanes.Plane2 = PlaneUtils.NewPlane(connectingWall.Orientation.Negate(),
                        coreLayerCurve.GetEndPoint(0) + connectingWall.Orientation.Negate() * width / 2);                }
                else
                {
                    // Requires InitAxis to have run first, as AnalyzeEnd does, so _yAxis is set.
                    _externalToConnectionAxis = _yAxis;
                }
            }
        }

        /// <summary>
        /// Entry point for a join at a wall end. The order matters: the axes must be stored before
        /// InitData, whose fallback reads _yAxis.
        /// </summary>
        public List<CustomJoinItemAnalyzed> AnalyzeEnd(XYZ zero, XYZ xAxis, XYZ yAxis, int wallEnd)
        {
            InitAxis(xAxis,yAxis);
            InitData(wallEnd);
            return Analyze(zero, xAxis);
        }

        /// <summary>
        /// Entry point for a T join, where the caller supplies the direction toward the connecting
        /// element and its layer width instead of a wall lookup.
        /// </summary>
        public List<CustomJoinItemAnalyzed> AnalyzeT(
            XYZ zero,
            XYZ xAxis,

            XYZ yAxis,
            XYZ fromCurrentToConnecting,
            double connectingLayerWidth)
        {
            InitAxis(xAxis, yAxis);
            InitData(fromCurrentToConnecting,connectingLayerWidth);
            return Analyze(zero, xAxis);
        }

        /// <summary>
        /// Places each item of each group in definition order, so every item depends on the items
        /// before it. Any exception ends the walk, and the items collected so far are returned.
        /// </summary>
        private List<CustomJoinItemAnalyzed> Analyze(XYZ zero, XYZ xAxis)
        {
            var res = new List<CustomJoinItemAnalyzed>();
            try
            {
                // previousEnd is the far x edge of the last placed item; previousGroupZero is the
                // start edge of the first item of the last group that was not joined to its
                // predecessor.
                var previousEnd = zero;
                var previousStart = zero;
                var previousGroupZero = zero;
                XYZ groupStartPoint = zero;

                int index = 0;

                // Notified at each group start, after each y translation and after each item, so
                // it can track y relations between consecutive groups.
                var yAxisJoinDependenciesCalculator = new CustomJoinYRotatedJoinToPreviousCalculator();
                // Collects the span of each finished group; the side-1 positions read it through
                // GetLast.
                var previouslyAnalysedInfo = new CustomJoinAnalysisInfo();

                for (int i = 0; i < _customConnection.Definition.Items.Count; i++)
                {
                    var groupItem = _customConnection.Definition.Items[i];

                    yAxisJoinDependenciesCalculator.OnNewGroupStart(groupItem);


                    // One symbol is resolved per group, because all items of a group share the
                    // same type.
                    var fs = GetItemSymbol(groupItem);
                    for (int ii = 0; ii < groupItem.JoinItemDefinition.Count; ii++)
                    {
                        var itemAnalysed = new CustomJoinItemAnalyzed() { Item = groupItem, Symbol = fs,Index =index++,IndexInGroup = ii+1 };

                        //Computation of X translation
                        var localZero = GetLocalZero(previousEnd, groupItem, previousGroupZero, zero, fs, _customConnection.Definition, i, ii, previouslyAnalysedInfo);
                        // Keeps only the part of localZero measured along xAxis as a vector on
                        // that axis, so any y component of localZero (for example the AttachToNext
                        // y shift) does not reach this translation.
                        itemAnalysed.TranslationFromZeroXAxis
                            = xAxis*PointUtils.GetDistanceWithSign(zero, localZero, xAxis);

                        //Computation of Y translation
                        var yTranslation = GetYTranslation(groupItem, fs, ii);

                        itemAnalysed.IsExternalInternal = yTranslation.IsExternalInternal;



                        yAxisJoinDependenciesCalculator.OnYTranslationCalculated(groupItem, ii, yTranslation);

                        
                        itemAnalysed.TranslationFromXAxisToYAxis = yTranslation.TranslationToCenter;

                        res.Add(itemAnalysed);

                        // Diagonal braces are treated as zero-width points, so the next item
                        // starts at this brace's center rather than past its edge.
                        if (groupItem.JoinItemDefinition.IsDiagonalBraceGroup)
                        {
                            previousEnd = zero + itemAnalysed.TranslationFromZeroXAxis;
                            previousStart = zero + itemAnalysed.TranslationFromZeroXAxis;
                        }
                        else
                        {
                            // Items are centered on localZero, so the edges are half the x
                            // dimension away. Example: a center at 0.43 with width 0.06 gives
                            // start 0.40 and end 0.46.
                            previousEnd = zero + itemAnalysed.TranslationFromZeroXAxis + xAxis * GetDimensionInXAxis(groupItem, fs) / 2;
                            previousStart = zero + itemAnalysed.TranslationFromZeroXAxis - xAxis * GetDimensionInXAxis(groupItem, fs) / 2;
                        }

                        // A group that joins with the previous one keeps the earlier group zero,
                        // so a chain of such groups all measure from the same start.
                        if (ii == 0 && groupItem.JoinItemDefinition.AllignType != JoinItemAllignType.JoinWithPrevious)
                        {
                            previousGroupZero = previousStart;
                        }

                        yAxisJoinDependenciesCalculator.OnNewGroupEnd(groupItem, ii, yTranslation);

                        if (ii == 0)
                        {
                            groupStartPoint = previousStart;
                        }

                        // After the last item of a group, records the span from its first start to
                        // its last end for later side-1 groups.
                        if (ii == groupItem.JoinItemDefinition.Count - 1)
                        {
                            previouslyAnalysedInfo.OnGroupDrawEnd(groupStartPoint,previousEnd,groupItem);
                        }
                    }
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Passes the untransformed layer width and the current connecting width, so for AnalyzeEnd
        /// it must be called after InitData, as Analyze does.
        /// </summary>
        public FamilySymbolAndDimensionData GetItemSymbol(CustomJoinItemWithType groupItem)
        {
            return FamilySymbolAndDimensionProvider.GetCustomItemSymbol(groupItem, _doc, _currentLayerWidthForSymbolDepth, _connectingLayerWidth);
        }

        /// <summary>
        /// T-join context: no core planes are computed here, so the core alignment block in
        /// GetLocalZero uses planes only if an earlier AnalyzeEnd left them set.
        /// </summary>
        private void InitData(XYZ fromCurrentToConnecting, double connectingLayerWidth)
        {
            _externalToConnectionAxis = fromCurrentToConnecting;
            _connectingLayerWidth = connectingLayerWidth;
        }
        

        #region CoreMethods

        /// <summary>
        /// Public so that callers of AnalyzeZZ, which does not set axes itself, can store them
        /// first.
        /// </summary>
        public void InitAxis(XYZ xAxis, XYZ yAxis)
        {
            _yAxis = yAxis;
            _xAxis = xAxis;
        }

        //determines local zero according to Item positioning and wall Ends

        //that is basic method of Analyze
        private XYZ GetLocalZero(
            XYZ previousEnd, 
            CustomJoinItemWithType currentGroup, 
            XYZ previousGroupZero,
            XYZ zero,
            FamilySymbolAndDimensionData fs,
            CustomConnectionBaseBase joinDefinition,
            int groupIndex,
            int indexInGroup,
            CustomJoinAnalysisInfo previouslyAnalysedInfo
            )
        {
            // Returns the item's center along x. It starts from the previous item's end, picks a
            // base point from the group's position, and then lets the align type (join with
            // previous, core alignment, attach to next) override that result in this order.
            var localZero = previousEnd;

            int groupCount = currentGroup.JoinItemDefinition.Count;

            double spacing = currentGroup.JoinItemDefinition.Spacing;
            // Only the first item of a group gets the gap, except for center positions, where
            // every item adds it.
            if ((indexInGroup != 0)
                && !currentGroup
                        .JoinItemDefinition
                        .Position.IsCenter())
            {
                spacing = 0;
            }

            if (!currentGroup.JoinItemDefinition.Rotate90)
            {
                switch (currentGroup.JoinItemDefinition.Position)
                {
                    // Places items one after another. Example: previousEnd 0, width 0.06, spacing
                    // 0.4 gives a center at 0.43; the next item has no spacing and gets 0.46 +
                    // 0.03 = 0.49.
                    case JoinItemPossition.Standart:
                        if (currentGroup.JoinItemDefinition.IsDiagonalBraceGroup)
                        {
                            localZero += _xAxis * spacing;
                        }
                        else
                        {
                            localZero += _xAxis * (GetDimensionInXAxis(currentGroup, fs) / 2 + spacing);
                        }

                        break;
                    // Starts just past the last recorded span for this group's context, then steps
                    // one width per index, so items grow toward +x.
                    case JoinItemPossition.InternalSide1:

                        var internalPointSide1 = zero + _xAxis * GetDimensionInXAxis(currentGroup, fs) / 2;

                        // new implementation of internal sides :
                        internalPointSide1 = previouslyAnalysedInfo.GetLast(currentGroup, zero, 0) + _xAxis *  GetDimensionInXAxis(currentGroup, fs) / 2;

                        localZero = internalPointSide1 + _xAxis * (indexInGroup * GetDimensionInXAxis(currentGroup, fs) + spacing);
                        break;
                    // Anchored to the far side of the connecting layer and filled backwards.
                    // Example: W 0.2, width 0.05, count 2 gives centers 0.125 and 0.175, so the
                    // last item is flush with the far side.
                    case JoinItemPossition.InternalSide2:
                        var internalPointSide2 = zero + _xAxis * (_connectingLayerWidth - GetDimensionInXAxis(currentGroup, fs) / 2);
                        localZero = internalPointSide2 +
                                _xAxis.Negate() * ((groupCount - (indexInGroup + 1)) * GetDimensionInXAxis(currentGroup, fs) +
                                                   spacing);
                        break;
                    // Mirror of InternalSide1: the items sit before the recorded span, and the
                    // last index is the one next to it.
                    case JoinItemPossition.ExternalSide1:

                        var externalPointSide1 = zero - _xAxis * GetDimensionInXAxis(currentGroup, fs) / 2;


                        // new implementation of external sides :
                        externalPointSide1 = previouslyAnalysedInfo.GetLast(currentGroup, zero, 0) - _xAxis * GetDimensionInXAxis(currentGroup, fs)/2;

                        localZero = externalPointSide1 + _xAxis.Negate() *
                                ((groupCount - (indexInGroup + 1)) * GetDimensionInXAxis(currentGroup, fs) + spacing);
                        break;
                    case JoinItemPossition.ExternalSide2:
                        // Starts just beyond the far side of the connecting layer and steps
                        // outward by one width per index.
                        var externalPointSide2 = zero + _xAxis * (_connectingLayerWidth + GetDimensionInXAxis(currentGroup, fs) / 2);
                        localZero = externalPointSide2 +
                                _xAxis * (indexInGroup * GetDimensionInXAxis(currentGroup, fs) + spacing);
                        break;
                    // Spreads the group symmetrically about a point: zero for side 1, the far side
                    // for side 2, and the middle of the connecting layer for Center.
                    case JoinItemPossition.CenterSide1:
                        localZero = ItemTopLeftPointCenterPositioning(currentGroup, fs, zero, indexInGroup) + _xAxis * spacing;
                        break;
                    case JoinItemPossition.CenterSide2:
                        localZero = ItemTopLeftPointCenterPositioning(currentGroup, fs, zero + _xAxis * _connectingLayerWidth
                            , indexInGroup) + _xAxis * spacing;
                        break;
                    case JoinItemPossition.Center:
                        localZero = ItemTopLeftPointCenterPositioning(currentGroup, fs,
                            zero + _xAxis * _connectingLayerWidth / 2, indexInGroup) + _xAxis * spacing;
                        break;
                    // Measures from a point one connecting layer width before zero and steps
                    // forward by one width per index.
                    case JoinItemPossition.ConnectedLayerOppositeSideCenter:
                        localZero = (zero + _xAxis.Negate() * _connectingLayerWidth) +
                                _xAxis * (indexInGroup * GetDimensionInXAxis(currentGroup, fs) + spacing);
                        break;
                }
            }
            else
            {
                switch (currentGroup.JoinItemDefinition.Position)
                {
                    // Rotated items stack in y at one x. The first item is centered half a width
                    // past previousEnd; each later one subtracts half a width from previousEnd,
                    // which is that same center.
                    case JoinItemPossition.Standart:
                        var dimensionHalf = GetDimensionInXAxis(currentGroup, fs) / 2;
                        if (currentGroup.JoinItemDefinition.IsDiagonalBraceGroup)
                        {
                            dimensionHalf = 0;
                        }
                        if (indexInGroup == 0)
                        {
                            localZero += _xAxis * (dimensionHalf + spacing);
                        }
                        else
                        {
                            localZero -= _xAxis * dimensionHalf;
                        }
                        break;
                    // With rotation the whole group shares one x, so the index no longer shifts
                    // the position.
                    case JoinItemPossition.InternalSide1:

                        var internalPointSide1 = zero + _xAxis * GetDimensionInXAxis(currentGroup, fs) / 2;
                        // new implementation of internal sides :
                        internalPointSide1 = previouslyAnalysedInfo.GetLast(currentGroup, zero, 0) +
                                             _xAxis * GetDimensionInXAxis(currentGroup, fs) / 2;

                        localZero = internalPointSide1 + _xAxis * spacing;


                        break;
                    case JoinItemPossition.InternalSide2:
                        var internalPointSide2 = zero + _xAxis * (_connectingLayerWidth- GetDimensionInXAxis(currentGroup, fs) / 2);
                        localZero = internalPointSide2 + _xAxis.Negate()*spacing;
                        break;
                    case JoinItemPossition.ExternalSide1:

                        var externalPointSide1 = zero - _xAxis * GetDimensionInXAxis(currentGroup, fs) / 2;                        
                            // new implementation of external sides :
                        externalPointSide1 = previouslyAnalysedInfo.GetLast(currentGroup, zero, 0) - _xAxis * GetDimensionInXAxis(currentGroup, fs)/2;

                        localZero = externalPointSide1 + _xAxis.Negate()*spacing;                        
                        break;
                    case JoinItemPossition.ExternalSide2:
                        var externalPointSide2 = zero + _xAxis * (_connectingLayerWidth + GetDimensionInXAxis(currentGroup, fs) /2);
                        localZero = externalPointSide2 + _xAxis * spacing;
                        break;
                    case JoinItemPossition.CenterSide1:
                        // Center positions with rotation give every item the same x; their y
                        // spread comes from GetYTranslation instead.
                        localZero = zero + _xAxis * spacing;
                        break;
                    case JoinItemPossition.CenterSide2:
                        localZero = zero + _xAxis * _connectingLayerWidth + _xAxis * spacing;
                        break;
                    case JoinItemPossition.Center:
                        localZero = zero + _xAxis * _connectingLayerWidth / 2+ _xAxis * spacing;
                        break;
                    case JoinItemPossition.ConnectedLayerOppositeSideCenter:
                        localZero = zero + _xAxis.Negate() * _connectingLayerWidth + _xAxis * spacing;
                        break;
                }
            }

            // Overrides any position result for the first item: it is placed right after the start
            // edge of the last non-joined group, plus its half width and spacing.
            if (currentGroup.JoinItemDefinition.AllignType == JoinItemAllignType.JoinWithPrevious && indexInGroup == 0)
            {
                localZero = previousGroupZero;
                localZero += _xAxis * (GetDimensionInXAxis(currentGroup, fs) / 2 + spacing);
            }

            if (currentGroup.JoinItemDefinition.AllignType == JoinItemAllignType.JoinCoreInside ||
                currentGroup.JoinItemDefinition.AllignType == JoinItemAllignType.JoinWithCoreOutside)
            {
                // Without core planes the core align types keep the position result unchanged.
                if (_connectingCorePlanes != null)
                {
                    Plane plane = _connectingCorePlanes.Plane1;
                    var isFirst = groupIndex == 0;

                    // The first group uses the core face nearer to zero and every later group uses
                    // the farther face. With equal distances, the first group takes Plane2 and
                    // later groups take Plane1.
                    if (ProjectionUtils.PointProjectionOnPlane(_connectingCorePlanes.Plane2, zero).DistanceTo(zero) >
                        ProjectionUtils.PointProjectionOnPlane(_connectingCorePlanes.Plane1, zero).DistanceTo(zero))
                    {
                        plane = _connectingCorePlanes.Plane2;
                        if (isFirst)
                        {
                            plane = _connectingCorePlanes.Plane1;
                        }
                    }
                    else
                    {
                        if (isFirst)
                        {
                            plane = _connectingCorePlanes.Plane2;
                        }
                    }

                    localZero = ProjectionUtils.PointProjectionOnPlane(plane, localZero);
                    // After projecting onto the face, items step (index + 0.5) widths away from
                    // it. Example: width 0.04 gives 0.02 for index 0 and 0.06 for index 1.
                    // CoreOutside moves the first group toward -x and later groups toward +x;
                    // CoreInside does the opposite.
                    if (currentGroup.JoinItemDefinition.AllignType == JoinItemAllignType.JoinWithCoreOutside)
                    {
                        if (isFirst)
                        {
                            localZero = localZero - _xAxis* (((indexInGroup + 1)*2 - 1)*GetDimensionInXAxis(currentGroup, fs)/2)+
                                    _xAxis.Negate() * spacing;

                        }
                        else
                        {
                            localZero = localZero + _xAxis * (((indexInGroup + 1) * 2 - 1) * GetDimensionInXAxis(currentGroup, fs) / 2) +
                                    _xAxis * spacing;
                        }
                    }
                    else
                    {
                        if (isFirst)
                        {
                            localZero = localZero + _xAxis * (((indexInGroup + 1) * 2 - 1) * GetDimensionInXAxis(currentGroup, fs) / 2) +
                                    _xAxis * spacing;

                        }
                        else
                        {
                            localZero = localZero - _xAxis * (((indexInGroup + 1) * 2 - 1) * GetDimensionInXAxis(currentGroup, fs) / 2) +
                                    _xAxis.Negate() * spacing;
                        }
                    }

                }
            }

            // Ignored on the last group, because there is no next group to attach to.
            if (currentGroup.JoinItemDefinition.AllignType == JoinItemAllignType.AttachToNext &&
                joinDefinition.Items.Count > groupIndex + 1)
            {
                var groupIndexToUse = groupIndex + 1;
 
                var nextGroupItem = joinDefinition.Items[groupIndexToUse];


                List<Tuple<XYZ, FamilySymbolAndDimensionData>> nextGroupCentres = new List<Tuple<XYZ, FamilySymbolAndDimensionData>>();

                for (int i = 0; i < nextGroupItem.JoinItemDefinition.Count; i++)
                {
                    // The next group's symbol comes straight from its type definition with the
                    // symbol depth width, not through FamilySymbolAndDimensionProvider.
                    var nextSymbol =new FamilySymbolAndDimensionData(nextGroupItem.TypeDefinition.GetSymbol(_doc, _currentLayerWidthForSymbolDepth));
                    // Recursive call: if the next group is itself AttachToNext, it resolves
                    // against the group after it in the same way.
                    nextGroupCentres.Add(new Tuple<XYZ, FamilySymbolAndDimensionData>(
                        GetLocalZero(previousEnd, nextGroupItem, previousGroupZero, zero, nextSymbol, joinDefinition,
                            groupIndexToUse, i, previouslyAnalysedInfo),nextSymbol)
                        );
                }

                // Takes the first center in the order XYZ_ByDirectionComparer gives along _xAxis.
                var firstNextCentre = nextGroupCentres.OrderBy(x => x.Item1, new XYZ_ByDirectionComparer(_xAxis)).FirstOrDefault();
                if (firstNextCentre != null)
                {
                    // Ends this item where that next item begins, minus the spacing. Each index
                    // also moves half a y dimension along _yAxis, a shift that Analyze drops when
                    // it keeps only the x component.
                    localZero = (firstNextCentre.Item1 + _xAxis.Negate() * (GetDimensionInXAxis(nextGroupItem, firstNextCentre.Item2) / 2));
                    localZero = localZero + _xAxis.Negate() * GetDimensionInXAxis(currentGroup, fs)/2;
                    localZero = localZero + _xAxis.Negate() * spacing + _yAxis * (indexInGroup) * (GetDimensionInYAxis(currentGroup, fs) / 2);
                }
            }



            return localZero;
        }

        /// <summary>
        /// Returns item centers spread around centerPoint. Odd count 3 with width d: index 0 is at
        /// the center, index 1 at -d, and index 2 at +d. Even count 4: indices 0 and 1 are at -d/2
        /// and +d/2, and indices 2 and 3 at -1.5d and +1.5d.
        /// </summary>
        private XYZ ItemTopLeftPointCenterPositioning(CustomJoinItemWithType item, FamilySymbolAndDimensionData fs, XYZ centerPoint, int indexInGroup)
        {
            XYZ res;
            var dimensionHalf =GetDimensionInXAxis(item, fs)/2;
            int count = item.JoinItemDefinition.Count;
            if (count%2 == 1)
            {
                if (indexInGroup == 0)
                {
                    res = centerPoint ;
                }
                else
                {
                    if (indexInGroup%2 == 1)
                    {
                        var n = (indexInGroup + 1)/2;
                        res = centerPoint + _xAxis.Negate() * (dimensionHalf + dimensionHalf+ ((n - 1) * 2 * dimensionHalf));
                    }
                    else
                    {
                        var n = (indexInGroup + 1 - 1) / 2;
                        res = centerPoint + _xAxis * (dimensionHalf+ dimensionHalf + ((n - 1)*2*dimensionHalf));
                    }
                }
            }
            else
            {
                if (indexInGroup % 2 == 0)
                {
                    var n = (indexInGroup + 1+1)/2;
                    res = centerPoint + _xAxis.Negate() * (dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                }
                else
                {
                    var n = (indexInGroup + 1) / 2;
                    res = centerPoint + _xAxis * (dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                }
            } 
            return res;
        }

        /// <summary>
        /// Returns the offset from the x axis to the item center across the layer. The constructor
        /// takes the rotated position, and some cases also record start/end and whether the side is
        /// external or internal.
        /// </summary>
        private RotatedYCustomJoinItemTranslations GetYTranslation( CustomJoinItemWithType itemInJoin, FamilySymbolAndDimensionData fs, int indexInGroup)
        {
            var res = new RotatedYCustomJoinItemTranslations(itemInJoin.JoinItemDefinition.RotatedPosition);
            if (itemInJoin.JoinItemDefinition.Rotate90)
            {

                var dimension =GetDimensionInYAxis(itemInJoin, fs);
                // Rotated items stack across the layer: index i is centered (i + 0.5) depths from
                // the chosen face. Example: layer 0.2, depth 0.04, index 1 gives a gap of 0.06, so
                // External gives a center at +0.04 along y.
                var gap = dimension*(indexInGroup + 0.5);

                switch (itemInJoin.JoinItemDefinition.RotatedPosition)
                {
                    case JoinItemRotatedPositionType.External:
                        res.TranslationToCenter = _yAxis*(_currentLayerWidth/2 - gap);
                        res.SetStartEndFromCenter(dimension, _yAxis.Negate());
                        break;
                    case JoinItemRotatedPositionType.ExternalOutside:
                        res.TranslationToCenter = _yAxis * (_currentLayerWidth / 2 + gap);
                        res.SetStartEndFromCenter(dimension, _yAxis);
                        break;
                    case JoinItemRotatedPositionType.Automatic:
                    case JoinItemRotatedPositionType.AutomaticDepthByJoining:
                        // Automatic uses the direction toward the connection instead of the fixed
                        // y axis; it is set by InitData, the property setter or the fallback to
                        // _yAxis.
                        res.TranslationToCenter = _externalToConnectionAxis*(_currentLayerWidth/2 - gap);
                        res.SetStartEndFromCenter(dimension, _externalToConnectionAxis.Negate());
                        res.SetIsExternalInternal(_yAxis,_externalToConnectionAxis);
                        break;
                    case JoinItemRotatedPositionType.OppositeSideOfConnectedWall:
                        res.TranslationToCenter = _externalToConnectionAxis.Negate() * (_currentLayerWidth / 2 - gap);
                        res.SetStartEndFromCenter(dimension, _externalToConnectionAxis);
                        res.SetIsExternalInternal(_yAxis, _externalToConnectionAxis.Negate());
                        break;
                    case JoinItemRotatedPositionType.Internal:
                        res.TranslationToCenter = _yAxis.Negate() * (_currentLayerWidth / 2 - gap);
                        res.SetStartEndFromCenter(dimension, _yAxis);
                        break;
                    case JoinItemRotatedPositionType.InternalOutside:
                        res.TranslationToCenter = _yAxis.Negate() * (_currentLayerWidth / 2 + gap);
                        res.SetStartEndFromCenter(dimension, _yAxis.Negate());
                        break;
                    case JoinItemRotatedPositionType.OutsideNearConnectedWall:
                        res.TranslationToCenter = _externalToConnectionAxis * (_currentLayerWidth / 2 + gap);
                        res.SetStartEndFromCenter(dimension, _externalToConnectionAxis);
                        res.SetIsExternalInternal(_yAxis, _externalToConnectionAxis);
                        break;
                    case JoinItemRotatedPositionType.Center:

                        // Center spreads the items symmetrically about the layer center line,
                        // using the same alternating order as the x centering.
                        XYZ centerPoint = ItemTopLeftPointCenterPositioningYAxis(itemInJoin, fs,XYZ.Zero, indexInGroup);
                        res.TranslationToCenter = centerPoint - XYZ.Zero;
                        break;
                    case JoinItemRotatedPositionType.CenterExternal:
                        res.TranslationToCenter = _yAxis * (gap);
                        break;
                    case JoinItemRotatedPositionType.CenterInternal:
                        res.TranslationToCenter = _yAxis.Negate() * (gap);
                        break;

                }
            }
            else
            {
                switch (itemInJoin.JoinItemDefinition.RotatedPosition)
                {
                    case JoinItemRotatedPositionType.External:
                        // Unrotated items sit flush against a face: the center is half the layer
                        // width minus half the item depth from the center line. Center variants
                        // have no case here, so TranslationToCenter keeps what the constructor
                        // set.
                        res.TranslationToCenter = _yAxis*(_currentLayerWidth/2 - GetDimensionInYAxis(itemInJoin, fs) / 2);
                        break;
                    case JoinItemRotatedPositionType.ExternalOutside:
                        res.TranslationToCenter = _yAxis * (_currentLayerWidth / 2 + GetDimensionInYAxis(itemInJoin, fs) / 2);
                        break;
                    case JoinItemRotatedPositionType.Automatic:
                    case JoinItemRotatedPositionType.AutomaticDepthByJoining:
                        res.TranslationToCenter = _externalToConnectionAxis * (_currentLayerWidth / 2 - GetDimensionInYAxis(itemInJoin, fs) / 2);
                        res.SetIsExternalInternal(_yAxis, _externalToConnectionAxis);
                        break;
                    case JoinItemRotatedPositionType.OppositeSideOfConnectedWall:
                        res.TranslationToCenter = _externalToConnectionAxis.Negate() * (_currentLayerWidth / 2 - GetDimensionInYAxis(itemInJoin, fs) / 2);
                        res.SetIsExternalInternal(_yAxis, _externalToConnectionAxis.Negate());
                        break;
                    case JoinItemRotatedPositionType.Internal:
                        res.TranslationToCenter = _yAxis.Negate() * (_currentLayerWidth / 2 - GetDimensionInYAxis(itemInJoin, fs) / 2);
                        break;
                    case JoinItemRotatedPositionType.InternalOutside:
                        res.TranslationToCenter = _yAxis.Negate() * (_currentLayerWidth / 2 + GetDimensionInYAxis(itemInJoin, fs) / 2);
                        break;
                    case JoinItemRotatedPositionType.OutsideNearConnectedWall:
                        res.TranslationToCenter = _externalToConnectionAxis * (_currentLayerWidth / 2 + GetDimensionInYAxis(itemInJoin, fs) / 2);
                        res.SetIsExternalInternal(_yAxis, _externalToConnectionAxis);
                        break;
                }
            }
            
            return res;
        }

        /// <summary>
        /// Same alternating symmetric spread as ItemTopLeftPointCenterPositioning, but along _yAxis
        /// and using the y dimension.
        /// </summary>
        private XYZ ItemTopLeftPointCenterPositioningYAxis(CustomJoinItemWithType item, FamilySymbolAndDimensionData fs, 
            XYZ centerPoint, int indexInGroup)
        {
            XYZ res;
            var dimensionHalf = GetDimensionInYAxis(item, fs) / 2;
            int count = item.JoinItemDefinition.Count;

            if (count % 2 == 1)
            {
                if (indexInGroup == 0)
                {
                    res = centerPoint;
                }
                else
                {
                    if (indexInGroup % 2 == 1)
                    {
                        var n = (indexInGroup + 1) / 2;
                        res = centerPoint + _yAxis.Negate() * (dimensionHalf + dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                    }
                    else
                    {
                        var n = (indexInGroup + 1- 1) / 2;
                        res = centerPoint + _yAxis * (dimensionHalf + dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                    }
                }
            }
            else
            {
                if (indexInGroup % 2 == 0)
                {
                    var n = (indexInGroup + 1 + 1) / 2;
                    res = centerPoint + _yAxis.Negate() * (dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                }
                else
                {
                    var n = (indexInGroup + 1) / 2;
                    res = centerPoint + _yAxis * (dimensionHalf + ((n - 1) * 2 * dimensionHalf));
                }
            }
            return res;
        }
        #endregion CoreMethods

        #region Getters

        /// <summary>
        /// Rotate90 swaps which symbol dimension lies along the wall: H when rotated, B otherwise,
        /// both passed through the x transform.
        /// </summary>
        public double GetDimensionInXAxis(CustomJoinItemWithType itemInJoin, FamilySymbolAndDimensionData fs)
        {
            if (itemInJoin.JoinItemDefinition.Rotate90)
            {
                return _xAxisDistanceTransform(fs.H);
            }

            return _xAxisDistanceTransform(fs.B);
        }

        /// <summary>
        /// Returns the recalculator result unchanged when one is set; otherwise it returns B when
        /// rotated and H when not, after the y transform.
        /// </summary>
        private double GetDimensionInYAxis(CustomJoinItemWithType itemInJoin, FamilySymbolAndDimensionData fs)
        {
            if (_yAxisSymbolSizeRecalculator != null)
            {
                return _yAxisSymbolSizeRecalculator(itemInJoin, fs);
            }
            if (itemInJoin.JoinItemDefinition.Rotate90)
            {
                return _yAxisDistanceTransform(fs.B);
            }

            return _yAxisDistanceTransform(fs.H);
        }

        #endregion Getters

        /// <summary>
        /// Same walk as Analyze, but it skips the y-dependency calculator and records start, mid
        /// and end points. It does not call InitAxis or InitData, so the axes and connection
        /// context must already be set by an earlier call.
        /// </summary>
        public List<CustomJoinItemAnalyzedData> AnalyzeZZ(XYZ zero, XYZ xAxis)
        {
            var res = new List<CustomJoinItemAnalyzedData>();
            try
            {
                var previousEnd = zero;
                var previousStart = zero;
                var previousGroupZero = zero;
                XYZ groupStartPoint = zero;

                var previouslyAnalysedInfo = new CustomJoinAnalysisInfo();

                int index = 0;

                for (int i = 0; i < _customConnection.Definition.Items.Count; i++)
                {
                    var groupItem = _customConnection.Definition.Items[i];

                    var fs = GetItemSymbol(groupItem);
                    for (int ii = 0; ii < groupItem.JoinItemDefinition.Count; ii++)
                    {
                        var itemAnalysed = new CustomJoinItemAnalyzedData() { Item = groupItem, Symbol = fs, Index = index++, };

                        //Computation of X translation
                        var localZero = GetLocalZero(
                            previousEnd, 
                            groupItem, 
                            previousGroupZero, 
                            zero, 
                            fs, 
                            _customConnection.Definition, 
                            i, 
                            ii,
                            previouslyAnalysedInfo);
                        itemAnalysed.TranslationFromZeroXAxis
                            = xAxis * PointUtils.GetDistanceWithSign(zero, localZero, xAxis);

                        //Computation of Y translation
                        var yTranslation = GetYTranslation(groupItem, fs, ii);
                        itemAnalysed.TranslationFromXAxisToYAxis = yTranslation.TranslationToCenter;
                        itemAnalysed.IsExternalInternal = yTranslation.IsExternalInternal;

                        res.Add(itemAnalysed);

                        // Points are stored before the brace check below, which then collapses
                        // start and end of a brace onto its center.
                        previousEnd = zero + itemAnalysed.TranslationFromZeroXAxis + xAxis * GetDimensionInXAxis(groupItem, fs)/2;

                        // MidPoint is the raw localZero, including any y component; the start and
                        // end points lie on xAxis.
                        itemAnalysed.MidPoint = localZero;
                        itemAnalysed.EndPoint = previousEnd;
                        itemAnalysed.StartPoint = zero+itemAnalysed.TranslationFromZeroXAxis - xAxis * GetDimensionInXAxis(groupItem, fs)/2;
                        previousStart = itemAnalysed.StartPoint;


                        if (groupItem.JoinItemDefinition.IsDiagonalBraceGroup)
                        {
                            previousStart = zero + itemAnalysed.TranslationFromZeroXAxis;
                            itemAnalysed.StartPoint = previousStart;
                            previousEnd = zero + itemAnalysed.TranslationFromZeroXAxis;
                            itemAnalysed.EndPoint = previousEnd;
                        }

                        if (ii == 0 && groupItem.JoinItemDefinition.AllignType != JoinItemAllignType.JoinWithPrevious)
                        {
                            previousGroupZero = previousStart;
                        }

                        if (ii == 0)
                        {
                            groupStartPoint = previousStart;
                        }

                        if (ii == groupItem.JoinItemDefinition.Count - 1)
                        {

                            previouslyAnalysedInfo.OnGroupDrawEnd(groupStartPoint, previousEnd, groupItem);
                        }
                    }
                }
            }
            catch
            {
            }
            return res;
        }

        /// <summary>
        /// Delegates to the connection definition; no analysis state is involved.
        /// </summary>
        public double GetFirstItemSpacing()
        {
            return _customConnection.GetFirstItemSpacing();
        }
    }
}
