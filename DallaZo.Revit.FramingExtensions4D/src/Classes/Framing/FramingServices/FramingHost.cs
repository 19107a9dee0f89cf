using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices
{
    /// <summary>
    /// An element framing is made for: a wall, or a part made from walls.
    /// </summary>
    public class FramingHost
    {
        public FramingHost(Element directFrameHost)
        {
            DirectFrameHost = directFrameHost;
            ParentHost = GetParentHosts(directFrameHost).FirstOrDefault();
        }

        /// <summary>
        /// The element framed.
        /// </summary>
        public Element DirectFrameHost { get; }

        /// <summary>
        /// The element the framed one comes from: itself, or the first element a part was made
        /// from.
        /// </summary>
        public Element ParentHost { get; }

        public Document Document => DirectFrameHost.Document;

        /// <summary>
        /// The other elements a merged part was made from.
        /// </summary>
        public List<Element> GetMergedParentHostsWithoutMain()
        {
            return GetParentHosts(DirectFrameHost).Where(e => e.Id != ParentHost.Id).ToList();
        }

        private static IEnumerable<Element> GetParentHosts(Element element)
        {
            var part = element as Part;
            if (part == null)
            {
                return new[] { element };
            }
            return part.GetSourceElementIds()
                .Select(id => element.Document.GetElement(id.HostElementId))
                .Where(source => source != null)
                .SelectMany(GetParentHosts)
                .GroupBy(source => source.Id)
                .Select(g => g.First());
        }
    }
}
