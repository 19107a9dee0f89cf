using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Utils
{
    /// <summary>
    /// The settings of the views of an assembly.
    /// </summary>
    public class AssemblyViewConfig
    {
        public List<FrameLayerType> HiddenLayers { get; set; } = new List<FrameLayerType>();
    }

    public static class ViewSectionHidingUtils
    {
        /// <summary>
        /// Hides, in every view, the elements of the layers the configuration hides.
        /// </summary>
        public static void HideViewsInAllAssemblyViews(AssemblyViewConfig config, Document doc, List<View> views,
            Dictionary<FrameLayerType, List<Element>> layerElements)
        {
            var ids = layerElements.Where(x => config.HiddenLayers.Contains(x.Key)).SelectMany(x => x.Value).Select(x => x.Id).ToList();
            if (ids.Any())
            {
                views.ForEach(x => x.HideElements(ids));
            }
        }
    }
}
