using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.GenericModelStackAssembly;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate.MultiHostAssembly.Persistance;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection.Filters.Assembly;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Selection
{
    /// <summary>
    /// The framing assemblies the user chose: selected, or picked when nothing fitting is selected.
    /// </summary>
    public static class FramedHostObjectSelectionManager
    {
        /// <summary>
        /// The framing assemblies selected or picked, or holding a selected or picked member.
        /// </summary>
        public static IEnumerable<AssemblyInstance> GetSelectedAssembliesOrPrompt(UIDocument uiDoc)
        {
            return GetAssemblies(uiDoc.GetSelectedElementsOrPrompt(new FramingAssemblySelectionFilter(true),
                FramingLocalizationUtils.GetString("messageSelectAssemblies", "Select the assemblies")));
        }

        /// <summary>
        /// The assemblies of the hosts (the chosen ones when none are given) with their frame hosts
        /// of the kind; assemblies without such hosts and stacks of generic models are left out.
        /// </summary>
        public static List<MultiHostAssemblyInstanceInfo> GetAssembliesFromHosts(Document doc, UIDocument uiDoc,
            FrameAssemblyType frameAssemblyType, List<Element> hosts, GenericStackAssembly genericStackAssembly)
        {
            var assemblies = hosts != null ? GetAssemblies(hosts) : GetSelectedAssembliesOrPrompt(uiDoc);
            return assemblies
                .Where(x => !genericStackAssembly.IsStackAssembly(x))
                .Select(x => new MultiHostAssemblyInstanceInfo(x, x.GetFrameHostFromAssemblie(frameAssemblyType).ToList()))
                .Where(x => x.Hosts.Any())
                .ToList();
        }

        private static IEnumerable<AssemblyInstance> GetAssemblies(IEnumerable<Element> elements)
        {
            return elements
                .Select(x => x as AssemblyInstance ?? x.Document.GetElement(x.AssemblyInstanceId) as AssemblyInstance)
                .Where(x => x != null)
                .GroupBy(x => x.Id)
                .Select(x => x.First());
        }
    }
}
