/*
 * Cuts the beams of a custom connection through the split-beam double-cut base class, set up for
 * separate end cuts only. The base is told to cut all beams between first and to cut separately.
 * Middle cuts are refused, and for vertical connections the cut type is flipped before an end's
 * CNC inverse flag is recorded.
 */
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.AdditionalCuts.KingsAndTrimmers;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.BaseNoggingAndStudCut;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut
{
    public class CustomConnectionOnlySeparateEndsCutter : CustomConnectionDoubleCutSettingsCutterWithSplitBeams
    {
        /// <summary>
        /// Set once in the constructor; only SetCncInverse reads it.
        /// </summary>
        private readonly bool _isVertical;

        public CustomConnectionOnlySeparateEndsCutter(bool isVertical, TotalFrame frame, Document doc, CustomConnectionBase customConnection, 
            List<FramingBeam> framingBeams, List<FamilyInstance> customConnectionBeams, 
            IEnumerable<FamilyInstance> beamsToCut, List<FamilyInstance> elementsCuttingNoggingsWithVoid = null) : base(frame, doc, customConnection, framingBeams, customConnectionBeams, beamsToCut, elementsCuttingNoggingsWithVoid, isFirstCutAllBeamsBetween: true, 
            separateCuts: true)
        {
            _isVertical = isVertical;
        }

      

        /// <summary>
        /// Returns false in every case, so the base class is never allowed to cut with the middle.
        /// </summary>
        protected override bool AllowToCutWithMiddle()
        {
            return false;
        }

        protected override void SetCncInverse(FamilyInstance beam, BridgingCutType cutType, EndPointType cutEndPoint)
        {
            if (_isVertical)
            {
                // Only the local copy changes: enums pass by value, so the caller's cut type stays
                // as it was.
                cutType = BridgingCutTypeUtils.FlipCutType(cutType);
            }
            _cncInverseCommands.OnNoggingEndsCut(beam, cutType, cutEndPoint);
        }
    }
}
