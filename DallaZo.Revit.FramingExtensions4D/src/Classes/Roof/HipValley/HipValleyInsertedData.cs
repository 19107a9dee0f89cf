using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using DallaZo.ElementUtils;
using DallaZo.GeometryAnalyzer.Models;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.HipValley
{
    /// <summary>
    /// The hip, valley and ridge beams inserted on a roof, kept in the document.
    /// </summary>
    public class HipValleyInsertedData
    {
        public string HostUid { get; set; }
        public FrameLayerType LayerType { get; set; }
        public List<HipValleyInsertedBeam> InsertedHipValleyBeams { get; set; } = new List<HipValleyInsertedBeam>();

        /// <summary>
        /// Writes the record on the data storage given, or on a new one.
        /// </summary>
        public void Persist(Document doc, DataStorage dataStorage)
        {
            HipValleyPeristance.Persist(this, dataStorage ?? DataStorage.Create(doc));
        }

        /// <summary>
        /// Deletes the record's beams of the types the filter allows and forgets them.
        /// </summary>
        public void DeleteAllBeams(Document doc, Predicate<RoofBeamType> roofBeamTypeFilter)
        {
            foreach (HipValleyInsertedBeam beam in InsertedHipValleyBeams.FindAll(b => roofBeamTypeFilter(b.RoofbeamType)))
            {
                doc.DeleteElement(beam.BeamUid);
            }
            InsertedHipValleyBeams.RemoveAll(b => roofBeamTypeFilter(b.RoofbeamType));
        }

        /// <summary>
        /// Deletes the records of roofs no longer in the document.
        /// </summary>
        public static void DeleteWithInvalidHostUid(Document doc)
        {
            foreach (var item in HipValleyPeristance.GetAllDataStoragesWithEntities<HipValleyInsertedData>(doc))
            {
                if (doc.GetElement(item.Value.HostUid) == null)
                {
                    doc.Delete(item.StorageAndEntity.DataStorage.Id);
                }
            }
        }
    }

    public class HipValleyInsertedBeam
    {
        public string BeamUid { get; set; }
        public RoofBeamType RoofbeamType { get; set; }
    }

    /// <summary>
    /// A beam inserted for a line a roof analysis found.
    /// </summary>
    public class RoofBeamMInserted
    {
        public RoofBeamMInserted(RoofBeamM beamInfo, FamilyInstance beam)
        {
            BeamInfo = beamInfo;
            Beam = beam;
        }

        public RoofBeamM BeamInfo { get; }
        public FamilyInstance Beam { get; }
    }
}
