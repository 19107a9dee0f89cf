/*
 * Finds pairs of roofs whose top faces meet, taken from the selection or a prompt. For each
 * unordered pair of roofs and each pair of their top faces, it builds two host models with those
 * faces selected, and keeps the pair when the roof analyzer finds roof beams. Two roofs can appear
 * several times, once per matching face pair.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.GeometryAnalyzer.Analyzers;
using DallaZo.GeometryAnalyzer.HostModel;
using DallaZo.SplitExtentions.Models;
using DallaZo.SplitExtentions.Utilities;
using DallaZo.Utilities;

namespace DallaZo.SplitExtentions.Selection.RoofsProviders
{
    /// <summary>
    /// The top faces of two different roofs, selected or picked, that meet.
    /// </summary>
    public class ConnectedRoofsFacesProvider
    {
        private readonly DocumentContainer _container;
        private readonly string _caption;

        public ConnectedRoofsFacesProvider(DocumentContainer container, string caption)
        {
            _container = container;
            _caption = caption;
        }

        public List<ConnectedHostSplitModels> Provide()
        {
            List<Element> roofs = HostSplitMUtils.GetSelectedRoofsOrPrompt(_container.UIDocument, _caption);
            var connected = new List<ConnectedHostSplitModels>();
            for (int i = 0; i < roofs.Count; i++)
            {
                // j starts at i + 1, so each pair is tried once and no roof is paired with itself;
                // three roofs give (0,1), (0,2), (1,2).
                for (int j = i + 1; j < roofs.Count; j++)
                {
                    foreach (HostFace a in new HostM(roofs[i]).HostAllFaces.Where(f => f.FaceI.IsTopFace))
                    {
                        foreach (HostFace b in new HostM(roofs[j]).HostAllFaces.Where(f => f.FaceI.IsTopFace))
                        {
                            // New HostM instances, so each carries only this pair's SelectedFace.
                            var pair = new ConnectedHostSplitModels(
                                new HostSplitM(new HostM(roofs[i]) { SelectedFace = a }),
                                new HostSplitM(new HostM(roofs[j]) { SelectedFace = b }));
                            var analyzer = new RoofAnalyzer(pair.Hosts.Select(h => h.HostModel).ToList());
                            analyzer.AnalyzeLayerFacesForBeamTypes();
                            // An empty RoofBeams result drops the pair.
                            if (analyzer.RoofBeams.Any())
                            {
                                connected.Add(pair);
                            }
                        }
                    }
                }
            }
            return connected;
        }
    }
}
