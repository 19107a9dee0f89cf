using System.Collections.Generic;
using System.Linq;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.BaseNoggingAndStudCut;
using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut.AdditionalCuts.KingsAndTrimmers
{
    /// <summary>
    /// Makes the cutter of a custom connection's members (the kings, trimmers, headers and sills
    /// of an opening) with the members around them.
    /// </summary>
    public static class CustomConnectionCutterDoubleCutSettingsFactory
    {
        public static CustomConnectionDoubleCutSettingsCutterWithSplitBeams Create(CustomConnectionBase customConnection,
            List<FamilyInstance> customConnectionBeams, IEnumerable<FamilyInstance> beamsToCut)
        {
            return new CustomConnectionDoubleCutSettingsCutterWithSplitBeams(null, customConnectionBeams.FirstOrDefault()?.Document,
                customConnection, new List<FramingBeam>(), customConnectionBeams, beamsToCut);
        }
    }
}
