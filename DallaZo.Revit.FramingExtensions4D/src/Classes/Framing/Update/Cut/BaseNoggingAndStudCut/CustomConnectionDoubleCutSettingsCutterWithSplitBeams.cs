using System;
using System.Collections.Generic;
using System.Linq;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.CutUtils;
using DallaZo.Geometry;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.BaseNoggingAndStudCut
{
    /// <summary>
    /// Cuts the members of a custom connection with the members they meet: at each of their two
    /// ends as the connection's setting for that end says, and, where allowed, with their middle
    /// the members that end on it and are not cut with them yet, which they cut. An end inverted
    /// by the separate inverse command is left as it is; with separate cuts each end's cut is
    /// given to the CNC inverse commands.
    /// </summary>
    public class CustomConnectionDoubleCutSettingsCutterWithSplitBeams
    {
        private const double Tolerance = 1e-6;

        protected readonly FramingCutsCncInverseCommands _cncInverseCommands;
        private readonly CustomConnectionBase _customConnection;
        private readonly List<FamilyInstance> _customConnectionBeams;
        private readonly List<FamilyInstance> _beamsToCut;
        private readonly bool _separateCuts;

        public CustomConnectionDoubleCutSettingsCutterWithSplitBeams(TotalFrame frame, Document doc, CustomConnectionBase customConnection,
            List<FramingBeam> framingBeams, List<FamilyInstance> customConnectionBeams, IEnumerable<FamilyInstance> beamsToCut,
            List<FamilyInstance> elementsCuttingNoggingsWithVoid = null, bool isFirstCutAllBeamsBetween = false, bool separateCuts = false)
        {
            _cncInverseCommands = new FramingCutsCncInverseCommands(frame);
            _customConnection = customConnection;
            _customConnectionBeams = customConnectionBeams;
            _beamsToCut = beamsToCut.Where(b => customConnectionBeams.All(c => c.Id != b.Id)).ToList();
            _separateCuts = separateCuts;
        }

        public void Cut()
        {
            foreach (var beam in _customConnectionBeams)
            {
                var line = LocationUtils.GetLocationCurveCurve(beam);
                for (int end = 0; end < 2; end++)
                {
                    var endPoint = FramingCutsCncInverseCommands.GetEntPointType(end);
                    if (_cncInverseCommands.ElementIsInversedWithSeparateCommandDoNotAllowToCut(beam, endPoint))
                    {
                        continue;
                    }
                    var cutType = end == 0 ? _customConnection.StartCutType : _customConnection.EndCutType;
                    foreach (var other in _beamsToCut.Where(b => Meets(b, line.GetEndPoint(end))))
                    {
                        if (cutType == BridgingCutType.BridgingElementCutsOtherElements)
                        {
                            CutUtils.CutBeam(beam, other);
                        }
                        else if (cutType == BridgingCutType.OtherElementsCutsBridgingElement)
                        {
                            CutUtils.CutBeam(other, beam);
                        }
                    }
                    if (_separateCuts)
                    {
                        SetCncInverse(beam, cutType, endPoint);
                    }
                }
                if (AllowToCutWithMiddle())
                {
                    foreach (var other in _beamsToCut.Where(b => EndsOnMiddle(b, beam, line) && !SolidSolidCutUtils.CutExistsBetweenElements(beam, b, out _)))
                    {
                        CutUtils.CutBeam(beam, other);
                    }
                }
            }
        }

        protected virtual bool AllowToCutWithMiddle()
        {
            return true;
        }

        protected virtual void SetCncInverse(FamilyInstance beam, BridgingCutType cutType, EndPointType cutEndPoint)
        {
            _cncInverseCommands.OnStudEndsCut(beam, cutType, cutEndPoint);
        }

        /// <summary>
        /// An end of the other member meets the beam away from the beam's ends.
        /// </summary>
        private static bool EndsOnMiddle(FamilyInstance other, FamilyInstance beam, Curve line)
        {
            var otherLine = LocationUtils.GetLocationCurveCurve(other);
            return !Meets(other, line.GetEndPoint(0)) && !Meets(other, line.GetEndPoint(1))
                && (Meets(beam, otherLine.GetEndPoint(0)) || Meets(beam, otherLine.GetEndPoint(1)));
        }

        /// <summary>
        /// The point lies on the member: on its location line's span, within half its width along
        /// its facing and half its height across.
        /// </summary>
        private static bool Meets(FamilyInstance member, XYZ point)
        {
            var line = LocationUtils.GetLocationCurveCurve(member);
            XYZ offset = point - line.Project(point).XYZPoint;
            XYZ along = LocationUtils.GetVectorOfElementLocationLine(member);
            double width = 0, height = 0;
            BeamUtils.GetWidthAndHeight(member, ref width, ref height);
            return Math.Abs(offset.DotProduct(along)) < Tolerance
                && Math.Abs(offset.DotProduct(member.FacingOrientation)) <= width / 2 + Tolerance
                && Math.Abs(offset.DotProduct(along.CrossProduct(member.FacingOrientation))) <= height / 2 + Tolerance;
        }
    }
}
