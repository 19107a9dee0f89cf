using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public static class FrameAssemblyUtils
    {
        /// <summary>
        /// The members that framing is made for: walls, floors and roofs, and parts of them.
        /// </summary>
        public static IEnumerable<Element> GetFrameHostFromMembers(List<Element> members)
        {
            return members.Where(e => e is HostObject || e is Part);
        }
    }
}
