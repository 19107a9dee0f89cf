using System.Linq;
using DallaZo.Common.ValueProviders.Interfaces;
using DallaZo.GeometryAnalyzer.Analyzers;
using DallaZo.SplitExtentions.Models;
using DallaZo.Utilities;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.HipValley
{
    /// <summary>
    /// The analysis of two roof faces that meet; null when a side has no face or the faces make no
    /// hip, valley or ridge.
    /// </summary>
    public class ConnectedRoofsAnalyzerProvider : IValueProvider<ConnectedHostSplitModels, RoofAnalyzer>
    {
        public ConnectedRoofsAnalyzerProvider(DocumentContainer container)
        {
        }

        public RoofAnalyzer Provide(ConnectedHostSplitModels input)
        {
            if (input.Hosts.Any(h => h.HostModel?.SelectedFace == null))
            {
                return null;
            }
            var analyzer = new RoofAnalyzer(input.Hosts.Select(h => h.HostModel).ToList())
            {
                SelectedHostInUiWhichLeadedToFormingThisObject = input.Hosts.Cast<object>().ToList()
            };
            analyzer.AnalyzeLayerFacesForBeamTypes();
            return analyzer.RoofBeams.Any() ? analyzer : null;
        }
    }
}
