using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// The section views made for frame hosts that are in no assembly, found by the link each
    /// keeps to its host.
    /// </summary>
    public static class DetailViewMakeshiftAssemblyUtils
    {
        /// <summary>
        /// The linked section views of the document by the UniqueId of their host.
        /// </summary>
        public static Dictionary<string, List<ViewSection>> GroupMakeshiftViewsByHost(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<ViewSection>()
                .Select(x => new { View = x, Identity = MakeshiftAssemblyIdentity.ReadFrom(x) })
                .Where(x => x.Identity != null)
                .GroupBy(x => x.Identity.HostUid)
                .ToDictionary(x => x.Key, x => x.Select(y => y.View).ToList());
        }

        public static List<View> GetHostViews(Dictionary<string, List<ViewSection>> groupedViews, Element host)
        {
            return groupedViews.TryGetValue(host.UniqueId, out var views) ? views.Cast<View>().ToList() : new List<View>();
        }

        /// <summary>
        /// The frame hosts selected; when nothing is selected, those of the document.
        /// </summary>
        public static List<WallAndFrames> GetFrameHosts(UIDocument uiDoc)
        {
            var elements = SelectionUtils.GetSelectionElements(uiDoc);
            if (!elements.Any())
            {
                elements = new FilteredElementCollector(uiDoc.Document).ToList();
            }
            return FrameAssemblyUtils.GetFrameHostFromMembers(elements).Select(x => new WallAndFrames(new FramingHost(x))).ToList();
        }
    }
}
