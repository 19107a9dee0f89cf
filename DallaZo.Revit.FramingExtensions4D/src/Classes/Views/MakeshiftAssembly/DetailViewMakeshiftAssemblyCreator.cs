using System.Collections.Generic;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.Framing.FramingServices;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.Managers;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.ViewManagement.VisibilityByLayer;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingDimensioning.DataAccess.Repositories;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Views.MakeshiftAssembly
{
    /// <summary>
    /// Classe para criar as Vistas de Montagem de Paredes Frames que não pertencem à um Assembly.
    /// </summary>
    public class DetailViewMakeshiftAssemblyCreator : DetailViewMakeshiftAssemblyControllerBase
    {
        public DetailViewMakeshiftAssemblyCreator(UIDocument uiDoc) : base(uiDoc)
        {
        }

        /// <summary>
        /// Hides elements in the created views according to their layer visibility
        /// </summary>
        /// <param name="hostAndFrames"></param>
        /// <param name="assemblyConfig"></param>
        /// <param name="createdViews"></param>
        private void SetVisibilityByLayer(WallAndFrames hostAndFrames, AssemblyViewConfig assemblyConfig, List<View> createdViews)
        {
            // The null assembly marks these views as belonging to a wall with no real assembly;
            // the layer visibility is built from the wall and its frames alone.
            ViewSectionHidingUtils.HideViewsInAllAssemblyViews(assemblyConfig, UiDoc.Document, createdViews, AssemblyViewLayerElementVisibilityFactory.Create(new AssemblyAndFramesInAssembly(null, hostAndFrames)));
        }

        /// <summary>
        /// Creates the dimensions and tags of the views of a Wall with Frames that is not inside an Assembly
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hostAndFrames"></param>
        /// <param name="framingHost"></param>
        /// <param name="conf"></param>
        /// <param name="documentParameterProvider"></param>
        /// <param name="createdViews"></param>
        /// <param name="fltFrames"></param>
        /// <param name="taggingManager"></param>
        /// <param name="uiApp"></param>
        public static void DimensionAndTagViews<T>(WallAndFrames hostAndFrames, FramingHost framingHost, DefaultWorkShopmanager conf, ISmartDimensionsAvailableParameterFilters documentParameterProvider, List<T> createdViews, Dictionary<FrameLayerType, List<TotalFrame>> fltFrames, ISmartTags taggingManager, UIApplication uiApp, Transaction tr, bool calledFromUpdate = false) where T : View
        {
            // Two lists come back: the beams alone, used as the framing shown in the UI, and the
            // wider member list that also holds the host and its parts.
            var framingForUi = GetMakeshiftAssemblyMembers<T>(hostAndFrames, framingHost, out var assemblyMembers);

            // A null assembly wraps the wall so the dimension updater can take the same
            // host-and-frames shape it gets for real assemblies.
            var makeshiftAssembly = new AssemblyAndFramesInAssembly(null, hostAndFrames);
            ViewDimensionsUpdater.CreateViewDimensionsAndTagging(framingForUi, assemblyMembers, conf, documentParameterProvider, createdViews, framingHost.Document, makeshiftAssembly.FrameHostAndFrames, uiApp, taggingManager, tr, calledFromUpdate);
        }

        /// <summary>
        /// The members of the view created for this Wall
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="hostAndFrames"></param>
        /// <param name="framingHost"></param>
        /// <param name="assemblyMembers"></param>
        /// <returns>The framing for the UI</returns>
        private static List<FamilyInstance> GetMakeshiftAssemblyMembers<T>(WallAndFrames hostAndFrames, FramingHost framingHost, out List<Element> assemblyMembers) where T : View
        {
            var framingForUi = hostAndFrames.GetAllFrameBeams(framingHost.Document);
            // A copy, so adding the host and parts below leaves the returned beam list holding
            // beams only.
            assemblyMembers = new List<Element>(framingForUi);

            assemblyMembers.Add(framingHost.ParentHost);
            // When the parent host and the direct frame host are the same element it is added
            // once, keeping the member list free of that duplicate.
            if (framingHost.ParentHost.Id != framingHost.DirectFrameHost.Id)
            {
                assemblyMembers.Add(framingHost.DirectFrameHost);
            }

            // Parts are read from the direct frame host, not the parent, so a parent that differs
            // adds no parts of its own here.
            assemblyMembers.AddRange(ElementUtils.PartUtilities.PartUtilities.GetAllParts(framingHost.DirectFrameHost));

            return framingForUi;
        }

        public static string GetViewNamePrefix(Element mainElement)
        {
            // A null or empty mark still gives a prefix of just "_", so views of unmarked hosts
            // share that prefix.
            return mainElement.GetMark() + "_";
        }
    }
}
