using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// The frame hosts of assemblies.
    /// </summary>
    public static class FrameAssemblyUtils
    {
        /// <summary>
        /// The members that are frame hosts: host objects (walls, floors, roofs) and parts.
        /// </summary>
        public static IEnumerable<Element> GetFrameHostFromMembers(List<Element> members)
        {
            return members.Where(x => x is HostObject || x is Part);
        }

        /// <summary>
        /// The frame hosts of the assembly of the kind: its host objects for a frame, its parts for
        /// a framed part.
        /// </summary>
        public static IEnumerable<FramingHost> GetFrameHostFromAssemblie(this AssemblyInstance assembly, FrameAssemblyType frameAssemblyType)
        {
            return assembly.GetAllAssemblyElements()
                .Where(x => frameAssemblyType == FrameAssemblyType.FramedPart ? x is Part : x is HostObject)
                .Select(x => new FramingHost(x));
        }
    }
}
