/*
 * Pairs an assembly instance with a list of host-and-frames entries and gathers beams or hosts
 * across them. GetAllFrameBeams accepts a null list and skips null entries. GetSingleFrameHost
 * builds on GetFrameHosts.
 */
using Autodesk.Revit.DB;
using DallaZo.CollectionExtensions;
using DallaZo.ElementUtils;
using DallaZo.Geometry;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Castle.Core.Internal;
using Autodesk.Revit.UI;
using System.Windows.Markup;
using Autodesk.Revit.UI.Selection;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Pairs an assembly with the framing hosts, and their frames, that belong to it.
    /// </summary>
    public class AssemblyAndFramesInAssembly
    {
        public AssemblyInstance Assembly { get; set; }
        public List<WallAndFrames> FrameHostAndFrames { get; set; }

        public AssemblyAndFramesInAssembly(AssemblyInstance assembly, List<WallAndFrames> frameHostAndFrames)
        {
            this.Assembly = assembly;
            FrameHostAndFrames = frameHostAndFrames;
        }
        public AssemblyAndFramesInAssembly(AssemblyInstance assembly, WallAndFrames frameHostAndFrames)
        {
            this.Assembly = assembly;
            // A null argument becomes a one-item list holding null, which GetAllFrameBeams skips
            // but GetFrameHosts does not.
            FrameHostAndFrames = new List<WallAndFrames>() { frameHostAndFrames };
        }

        public List<FamilyInstance> GetAllFrameBeams(Document doc)
        {
            if (FrameHostAndFrames != null)
            {
                // Beams are concatenated in entry order, and duplicates across entries are kept.
                return FrameHostAndFrames
                    .Where(x => x != null)
                    .SelectMany(x => x.GetAllFrameBeams(doc))
                    .ToList();
            }

            return new List<FamilyInstance>();
        }

        /// <summary>
        /// Throws when FrameHostAndFrames is null, unlike GetAllFrameBeams, which returns an empty
        /// list.
        /// </summary>
        public List<FramingHost> GetFrameHosts()
        {
            // A null entry inside the list also throws here, because no null filter is applied.
            return FrameHostAndFrames.Select(x => x.FrameHost).ToList();
        }
        /// <summary>
        /// Returns null unless exactly one host is present.
        /// </summary>
        public FramingHost GetSingleFrameHost()
        {
            List<FramingHost> frameHostList = GetFrameHosts();
            if (frameHostList.Count == 1)
            {
                // With exactly one entry, this returns that entry's FrameHost, which may itself be
                // null.
                return frameHostList.FirstOrDefault();
            }
            // Zero or several hosts both give null, so callers cannot tell those cases apart.
            return null;
        }

    }
}
