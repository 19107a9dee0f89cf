/*
 * Places hip, valley and ridge framing beams on roofs in the active Revit document, and removes
 * them again. Each insert path gets roof analyzers, loads a config repository for the allowed
 * frame layer type, and asks for an insertion config. It then clears stored hip/valley records
 * whose host id is invalid and runs one HipValleyInserter per analyzer. A predicate limits which
 * RoofBeamType values that inserter places. The delete paths filter picked structural framing by
 * the type's "Usage" parameter and match each pick to a stored HipValleyInsertedData record by
 * UniqueId. They then delete one beam or beams by type, and persist the changed record back to its
 * DataStorage.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using DallaZo.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;
using DallaZo.ElementExtentions;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.SelectionFilter;
using DallaZo.GeometryAnalyzer.Analyzers;
using Ac.Mui;
using DallaZo.GeometryAnalyzer.HostModel;
using DallaZo.GeometryAnalyzer.Models;
using DallaZo.SplitExtentions.Models;
using DallaZo.SplitExtentions.Utilities;
using DallaZo.SplitExtentions.Selection.RoofsProviders;
using DallaZo.Revit.FramingExtensions4D.Classes.Roof.Metal.MetalBeamPlacement.Rafters.Menu.UI;
using DallaZo.Utilities;
using System;
using DallaZo.Common.ValueProviders.Interfaces;
using ElementCategoryFilter = DallaZo.ElementUtils.SelectionFilter.ElementCategoryFilter;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.HipValley
{
    /// <summary>
    /// Holds the UI application and the document that was active when the object was built, and
    /// shares them across all commands.
    /// </summary>
    public class HipValleyInserterForMultiRoofs
    {
        private readonly UIApplication _uiApp;
        private readonly Document _doc;

        public HipValleyInserterForMultiRoofs(UIApplication uiApp)
        {
            _uiApp = uiApp;
            // The document is captured once, so later calls keep working on this document even if
            // the active one changes.
            _doc = uiApp.ActiveUIDocument.Document;
        }

        /// <summary>
        /// Returns Cancelled when no analyzer comes back or the config prompt yields null.
        /// Otherwise it returns Succeeded, whatever number of beams gets inserted.
        /// </summary>
        public Result InsertHipValley(FrameLayerType allowedFrameLayerType, string formCaption)
        {
            List<RoofAnalyzer> analyzers = HostSplitMUtils.GetRoofAnalyzerOrPromptToSelectIncludindLinked(_uiApp, true);

            if (!CollectionUtils.IsNullOrEmptyIList(analyzers))
            {
                HipValleyConfigRepository configRepository = HipValleyConfigRepository.GetRepository(_doc, allowedFrameLayerType);
                RafterInsertionConfig insertionConfig = new RafterInsertionConfigBySelectionProvider(new DocumentContainer(_uiApp), formCaption, configRepository).Provide();

                if (insertionConfig != null)
                {
                    // Stale records are purged only after a config has been obtained, so
                    // cancelling the config prompt leaves stored data untouched.
                    HipValleyInsertedData.DeleteWithInvalidHostUid(_doc);

                    // Every analyzer runs its face analysis before any inserter is constructed, so
                    // all inserters below start from analyzed faces.
                    analyzers.ForEach(x => x.AnalyzeLayerFacesForBeamTypes());

                    var roofBeamTypeAllowFilter = GetRoofBeamTypeAllowFilterHipValley();

                    // The true flag here, and the discarded return value, differ from the two-roof
                    // path. That path passes false and collects the inserted beams.
                    analyzers.ForEach(x => new HipValleyInserter(_doc, insertionConfig, x, configRepository, roofBeamTypeAllowFilter, allowedFrameLayerType, formCaption).InsertRoofBeams(true));
                    
                    return Result.Succeeded;
                }
            }

            return Result.Cancelled;
        }

        /// <summary>
        /// Builds one analyzer per connected roof pair chosen through the provider. It inserts
        /// hip/valley beams for each analyzer, then adjusts beam parameters after a single document
        /// regeneration.
        /// </summary>
        public Result InsertHipValleyBetweenTwoRoofs(FrameLayerType allowedFrameLayerType, string formCaption)
        {
            var container = new DocumentContainer(_uiApp);

            ConnectedRoofsFacesProvider provider = new ConnectedRoofsFacesProvider(container, formCaption);

            List<ConnectedHostSplitModels> connectedHostModelCollection = provider.Provide();

            if (!CollectionUtils.IsNullOrEmptyIList(connectedHostModelCollection))
            {
                IValueProvider<ConnectedHostSplitModels, RoofAnalyzer> roofAnalyzerProvider = new ConnectedRoofsAnalyzerProvider(container);

                // need to get Analyzer and parent for each face selection
                List<RoofAnalyzer> analyzers = new List<RoofAnalyzer>();

                foreach (ConnectedHostSplitModels conncetedModels in connectedHostModelCollection)
                {
                    // A null analyzer is skipped, so one unresolved pair doesn't block the rest.
                    // If every analyzer is null, the method returns Cancelled.
                    RoofAnalyzer analyzer = roofAnalyzerProvider.Provide(conncetedModels);

                    if (analyzer != null)
                        analyzers.Add(analyzer);
                }

                if (!CollectionUtils.IsNullOrEmptyIList(analyzers))
                {
                    HipValleyConfigRepository configRepository = HipValleyConfigRepository.GetRepository(_doc, allowedFrameLayerType);

                    RafterInsertionConfig insertionConfig = new RafterInsertionConfigBySelectionProvider(container, formCaption, configRepository).Provide();

                    if (insertionConfig != null)
                    {
                        HipValleyInsertedData.DeleteWithInvalidHostUid(_doc);

                        var roofBeamTypeAllowFilter = GetRoofBeamTypeAllowFilterHipValley();

                        // these values will be used after regeneration to change some parameters affetcting Delta_Z
                        List<RoofBeamMInserted> insertedHipValleyBeams = new List<RoofBeamMInserted>();

                        foreach (var analyzer in analyzers)
                        {
                            // Each inserter's returned beams are gathered across all analyzers, so
                            // the parameter pass below covers beams from every roof pair.
                            var currentHipValleyInsertions = new HipValleyInserter(_doc, insertionConfig, analyzer, configRepository, roofBeamTypeAllowFilter, allowedFrameLayerType, formCaption).InsertRoofBeams(false);

                            if (!CollectionUtils.IsNullOrEmptyIList(currentHipValleyInsertions))
                                insertedHipValleyBeams.AddRange(currentHipValleyInsertions);
                        }

                        // Regeneration runs once, after all insertions and before the Delta_Z
                        // edits.
                        container.RegenerateDocument();

                        if (!CollectionUtils.IsNullOrEmptyIList(insertedHipValleyBeams))
                        {
                            foreach (var item in insertedHipValleyBeams)
                            {
                                // Only JacCHip beams whose connection type is FullJacObliqueP2_P1
                                // get Delta_Z set to 1. JacAHip beams and other connection types
                                // keep what the inserter gave them.
                                if (item.BeamInfo.RoofbeamType == RoofBeamType.JacCHip && item.BeamInfo.ConnectionType == CurvesConnectionType.FullJacObliqueP2_P1)
                                {
                                    FramingParameterUtils.SetParameterValue(item.Beam, "Delta_Z", 1);
                                }
                            }
                        }
                        
                        return Result.Succeeded;
                    }
                }
            }

            return Result.Cancelled;
        }

        /// <summary>
        /// Admits exactly JacAHip and JacCHip. The all-hip/valley delete reuses it, so that delete
        /// passes the same two types the insertion uses.
        /// </summary>
        static Predicate<RoofBeamType> GetRoofBeamTypeAllowFilterHipValley()
        {
            return x => x == RoofBeamType.JacAHip || x == RoofBeamType.JacCHip; // Hips and valleys
        }

        public Result InsertAllRidges(FrameLayerType allowedFrameLayerType, string formCaption) => InsertSingleOrAllRidges(allowedFrameLayerType, formCaption, false);
        public Result InsertRidge(FrameLayerType allowedFrameLayerType, string formCaption) => InsertSingleOrAllRidges(allowedFrameLayerType, formCaption, true);

        /// <summary>
        /// With single true, the AllowRidge check decides each ridge. With single false, it is
        /// swapped for a predicate that accepts every beam. Unlike the hip/valley path, stale
        /// records are deleted before the config prompt, so they are purged even when the prompt is
        /// cancelled.
        /// </summary>
        private Result InsertSingleOrAllRidges(FrameLayerType allowedFrameLayerType, string formCaption, bool single)
        {
            // The analyzer lookup gets false here but true in InsertHipValley.
            List<RoofAnalyzer> analyzers = HostSplitMUtils.GetRoofAnalyzerOrPromptToSelectIncludindLinked(_uiApp, false);

            if (!CollectionUtils.IsNullOrEmptyIList(analyzers))
            {
                HipValleyInsertedData.DeleteWithInvalidHostUid(_doc);

                HipValleyConfigRepository configRepository = HipValleyConfigRepository.GetRepository(_doc, allowedFrameLayerType);

                RafterInsertionConfig insertionConfig = new RafterInsertionConfigBySelectionProvider(new DocumentContainer(_uiApp), formCaption, configRepository).Provide();

                if (insertionConfig != null)
                {
                    analyzers.ForEach(x => x.AnalyzeLayerFacesForBeamTypes());

                    var roofBeamTypeAllowFilter = RoofBeamTypeAllowFilterRidges();

                    // The method group binds to this instance's AllowRidge, which receives each
                    // candidate beam and its analyzer.
                    Func<RoofBeamM, RoofAnalyzer, bool> allowToPlaceRidge = AllowRidge;

                    if (!single)
                        allowToPlaceRidge = (x, y) => true;

                    analyzers.ForEach(x => new HipValleyInserter(_doc, insertionConfig, x, configRepository, roofBeamTypeAllowFilter, allowToPlaceRidge, allowedFrameLayerType, formCaption).InsertRoofBeams(true));
                    
                    return Result.Succeeded;
                }
            }

            return Result.Cancelled;
        }

        static Predicate<RoofBeamType> RoofBeamTypeAllowFilterRidges()
        {
            return x => x == RoofBeamType.RidgeJoist; // Ridges
        }

        /// <summary>
        /// Accepts a ridge only when its curve matches an edge of a host the user selected. There
        /// are four tries, in order. Hosts without a selected face are tested over all their faces,
        /// first with LC, then with LCTransformed. Hosts with a selected face are tested on that
        /// face only, again with LC then LCTransformed. It stops at the first match. A null or
        /// empty host list returns false, as does any exception, including a failed cast to
        /// HostSplitM.
        /// </summary>
        public bool AllowRidge(RoofBeamM beam, RoofAnalyzer roofAnalyzer)
        {
            try
            {
                if (roofAnalyzer.SelectedHostInUiWhichLeadedToFormingThisObject != null)
                {
                    var originalHostCollection = roofAnalyzer.SelectedHostInUiWhichLeadedToFormingThisObject.Cast<HostSplitM>().ToList();

                    if (originalHostCollection.Any())
                    {
                        // A non-null FindEdgeCurve result counts as the beam lying on that face's
                        // edge.
                        bool liesOnPickedHostEdge = originalHostCollection.Any(originalHost =>
                        originalHost.HostModel.SelectedFace == null
                        && originalHost.HostModel.HostAllFaces.Any(x => x.FaceI.FindEdgeCurve(beam.LC) != null));

                        if (!liesOnPickedHostEdge)
                        {
                            // Runs the same test with the transformed curve, in case the
                            // untransformed curve matched no edge.
                            liesOnPickedHostEdge = originalHostCollection.Any(originalHost =>
                            originalHost.HostModel.SelectedFace == null
                            && originalHost.HostModel.HostAllFaces.Any(x => x.FaceI.FindEdgeCurve(beam.LCTransformed) != null));
                        }

                        if (!liesOnPickedHostEdge)
                        {
                            liesOnPickedHostEdge = originalHostCollection.Any(originalHost =>
                                originalHost.HostModel.SelectedFace != null
                                && originalHost.HostModel.SelectedFace.FaceI.FindEdgeCurve(beam.LC) != null);
                        }

                        if (!liesOnPickedHostEdge)
                        {
                            liesOnPickedHostEdge = originalHostCollection.Any(originalHost =>
                                originalHost.HostModel.SelectedFace != null
                                && originalHost.HostModel.SelectedFace.FaceI.FindEdgeCurve(beam.LCTransformed) != null);
                        }

                        return liesOnPickedHostEdge;
                    }
                }
            }
            catch { }

            return false;
        }

        public Result PromptToDeleteAllHipValleys()
        {
            // Picks are limited by the type's Usage text, "Valley Rafter" or "Hip Rafter". The
            // record-level delete is driven by the RoofBeamType filter instead.
            return PromptToDeleteHipValleyRidge(GetRoofBeamTypeAllowFilterHipValley(), x => ElementInfoUtils.GetObjectTypeAsElement(x, null).GetParameterValueString("Usage") == "Valley Rafter" 
                                                                                         || ElementInfoUtils.GetObjectTypeAsElement(x, null).GetParameterValueString("Usage") == "Hip Rafter", 
                                                                                         Localization.GetString("messageSelectHipValleyToDelete"));
        }

        public Result PromptToDeleteAllRidges()
        {
            // Same flow for ridges: picks are limited to Usage "Ridge Joist", and the record
            // delete is limited to RidgeJoist.
            return PromptToDeleteHipValleyRidge(RoofBeamTypeAllowFilterRidges(), x => ElementInfoUtils.GetObjectTypeAsElement(x, null).GetParameterValueString("Usage") == "Ridge Joist", Localization.GetString("messageSelectRidgeToDelete"));
        }

        /// <summary>
        /// Removes only the picked ridge beams and their own entries from the stored records. Other
        /// beams in the same records stay. Exceptions are swallowed and the result is always
        /// Succeeded, even when nothing is picked.
        /// </summary>
        public Result PromptToDeleteSingleRidge()
        {
            try
            {
                // The category test sits first in the predicate, so && skips the Usage lookup for
                // elements that aren't structural framing.
                ElementCategoryFilter structuralFilter = new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming);

                Predicate<Element> predicate = x => structuralFilter.AllowElement(x)
                && ElementInfoUtils.GetObjectTypeAsElement(x, null).GetParameterValueString("Usage") == "Ridge Joist";

                PredicateSelectionFilter ridgeSelectionFilter = new PredicateSelectionFilter(predicate);

                List<FamilyInstance> ridgeList = _uiApp.ActiveUIDocument.GetSelectedFamilyInsatncesOrPrompt(ridgeSelectionFilter, Localization.GetString("messageSelectRidgeToDelete"));

                if (ridgeList.Any())
                {
                    List<DataStorageAndEntityAndValue<HipValleyInsertedData>> dataStorageEntityValueItems = HipValleyPeristance.GetAllDataStoragesWithEntities<HipValleyInsertedData>(_doc);

                    foreach (FamilyInstance ridge in ridgeList)
                    {
                        bool foundAndDeleted = false;

                        foreach (var dataStorageHipValley in dataStorageEntityValueItems)
                        {
                            // Iterating backwards keeps the indexes still to be visited valid
                            // after RemoveAt.
                            for (int i = dataStorageHipValley.Value.InsertedHipValleyBeams.Count - 1; i >= 0; i--)
                            {
                                if (dataStorageHipValley.Value.InsertedHipValleyBeams[i].BeamUid == ridge.UniqueId)
                                {
                                    _doc.DeleteElement(dataStorageHipValley.Value.InsertedHipValleyBeams[i].BeamUid);
                                    dataStorageHipValley.Value.InsertedHipValleyBeams.RemoveAt(i);
                                    // Persisting right after removal writes the shortened list
                                    // back to the record's DataStorage. Without it, the stored
                                    // list would still hold the deleted beam's UniqueId.
                                    dataStorageHipValley.Value.Persist(_doc, dataStorageHipValley.StorageAndEntity.DataStorage);

                                    foundAndDeleted = true;
                                    // The inner break and the flag let the outer loop stop at the
                                    // first match, so each pick is looked up and deleted at most
                                    // once.
                                    break;
                                }
                            }

                            if (foundAndDeleted)
                                break;
                        }
                    }
                }
            }
            catch { }

            return Result.Succeeded;
        }

        /// <summary>
        /// Any one picked beam selects its whole record. DeleteAllBeams then runs on that record
        /// with the type filter, rather than deleting just the picked instance. The records are
        /// loaded once before the loop, so later picks are checked against the in-memory lists as
        /// earlier iterations changed them. Exceptions are swallowed and Succeeded is always
        /// returned.
        /// </summary>
        public Result PromptToDeleteHipValleyRidge(Predicate<RoofBeamType> roofBeamTypeFilter, Predicate<Element> additionnalPredicate, string promotCaption)
        {
            try
            {
                ElementCategoryFilter structuralFilter = new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming);

                Predicate<Element> predicate = x => structuralFilter.AllowElement(x)
                && additionnalPredicate(x);

                PredicateSelectionFilter ridgeSelectionFilter = new PredicateSelectionFilter(predicate);

                List<FamilyInstance> hipValleyRidgeList = _uiApp.ActiveUIDocument.GetSelectedFamilyInsatncesOrPrompt(ridgeSelectionFilter, promotCaption);

                if (hipValleyRidgeList.Any())
                {
                    List<DataStorageAndEntityAndValue<HipValleyInsertedData>> dataStorageEntityValueItems = HipValleyPeristance.GetAllDataStoragesWithEntities<HipValleyInsertedData>(_doc);

                    foreach (FamilyInstance ridge in hipValleyRidgeList)
                    {
                        bool foundAndDeleted = false;

                        foreach (var dataStorageHipValley in dataStorageEntityValueItems)
                        {
                            for (int i = dataStorageHipValley.Value.InsertedHipValleyBeams.Count - 1; i >= 0; i--)
                            {
                                if (dataStorageHipValley.Value.InsertedHipValleyBeams[i].BeamUid == ridge.UniqueId)
                                {
                                    // The picked beam's index is used only to find the record; the
                                    // filter decides which of the record's beams go.
                                    dataStorageHipValley.Value.DeleteAllBeams(_doc, roofBeamTypeFilter);
                                    dataStorageHipValley.Value.Persist(_doc, dataStorageHipValley.StorageAndEntity.DataStorage);
                                    
                                    foundAndDeleted = true;
                                    break;
                                }
                            }

                            if (foundAndDeleted)
                                break;
                        }
                    }
                }
            }
            catch { }

            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the hip/valley configuration window and always returns Succeeded, whatever the
        /// user does in it.
        /// </summary>
        public Result PromptToConfigureHipValley()
        {
            TMainWindow2HipValleyVmShower.ShowForm(_uiApp);

            return Result.Succeeded;
        }
    }
}
