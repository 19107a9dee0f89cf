using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters
{
    /// <summary>
    /// Accepts an element only when it carries persisted host info; the host read is cached per
    /// element for the life of this filter instance.
    /// </summary>
    public class IsElementHostForSmartDetailsSelectionFilter : ISelectionFilter
    {
        private readonly Dictionary<string, SmartDetailHost> _cache = new Dictionary<string, SmartDetailHost>();

        public bool AllowElement(Element elem)
        {
            if (elem?.IsValidObject != true)
            {
                return false;
            }
            if (!_cache.ContainsKey(elem.UniqueId))
            {
                _cache.Add(elem.UniqueId, IHInfo.GetPersisteDetailHost(elem));
            }
            return _cache[elem.UniqueId].HostInfo != null;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }

        /// <summary>
        /// Only returns hosts already cached by AllowElement, and only those with host info.
        /// </summary>
        public SmartDetailHost GetSmartDetailsHost(Element element)
        {
            return _cache.TryGetValue(element.UniqueId, out SmartDetailHost host) && host.HostInfo != null ? host : null;
        }
    }
}
