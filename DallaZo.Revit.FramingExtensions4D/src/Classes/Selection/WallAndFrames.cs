using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// A frame host and the framing it hosts.
    /// </summary>
    public class WallAndFrames
    {
        public WallAndFrames(FramingHost frameHost)
        {
            FrameHost = frameHost;
        }

        public FramingHost FrameHost { get; }

        /// <summary>
        /// The structural framing members hosted by the framed element.
        /// </summary>
        public List<FamilyInstance> GetAllFrameBeams(Document doc)
        {
            return FrameHost.DirectFrameHost.FindElementsHostetByElement(doc)
                .Where(x => x.IsElementOfCategory(BuiltInCategory.OST_StructuralFraming))
                .Cast<FamilyInstance>()
                .ToList();
        }
    }
}
