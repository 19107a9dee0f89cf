/*
 * Gathers the elements of each frame layer of an assembly's hosts: the assembly's framing members
 * under Frame, and every part of each host's direct frame host under Siding.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.VisibilityByLayer
{
    public static class AssemblyViewLayerElementVisibilityFactory
    {
        /// <summary>
        /// The elements of each layer of the hosts: their framing, and the parts made from them
        /// as siding.
        /// </summary>
        public static Dictionary<FrameLayerType, List<Element>> Create(AssemblyAndFramesInAssembly assemblyAndFrames)
        {
            var hosts = assemblyAndFrames.GetFrameHosts();
            // The first host's document is where the framing is looked up; with no hosts both
            // lists come out empty.
            var frames = hosts.Any() ? assemblyAndFrames.GetAllFrameBeams(hosts[0].Document) : new List<FamilyInstance>();
            return new Dictionary<FrameLayerType, List<Element>>
            {
                { FrameLayerType.Frame, frames.Cast<Element>().ToList() },
                { FrameLayerType.Siding, hosts.SelectMany(x => ElementUtils.PartUtilities.PartUtilities.GetAllParts(x.DirectFrameHost)).ToList() }
            };
        }
    }
}
