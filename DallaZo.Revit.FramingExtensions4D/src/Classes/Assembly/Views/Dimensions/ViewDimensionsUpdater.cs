using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DallaZo.ElementUtils;
using DallaZo.ElementUtils.GeometryUtils;
using DallaZo.Revit.FramingDimensioning.BusinessLogic.Measure;
using DallaZo.Revit.FramingDimensioning.DataAccess.Repositories;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.WorkShop.Managers;
using DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Views.Dimensions
{
    /// <summary>
    /// Dimensions and tags the framing shown in the views of an assembly or a frame host.
    /// </summary>
    public static class ViewDimensionsUpdater
    {
        /// <summary>
        /// In each view one dimension runs along the view's right direction, under the framing,
        /// through every framing member, and the tagging manager, when there is one, tags the
        /// members. Called from an update, the dimensions the view had are removed first. A view
        /// that fails is logged and the others go on.
        /// </summary>
        public static void CreateViewDimensionsAndTagging<T>(List<FamilyInstance> framing, List<Element> members,
            DefaultWorkShopmanager conf, ISmartDimensionsAvailableParameterFilters documentParameterProvider, List<T> views,
            Document doc, List<WallAndFrames> frameHostAndFrames, UIApplication uiApp, ISmartTags taggingManager,
            Transaction tr, bool calledFromUpdate) where T : View
        {
            foreach (var view in views)
            {
                try
                {
                    if (calledFromUpdate)
                    {
                        new FilteredElementCollector(doc, view.Id).OwnedByView(view.Id)
                            .OfCategory(BuiltInCategory.OST_Dimensions)
                            .ToElementIds()
                            .DeleteElements(doc);
                    }

                    var measurement = new MeasurementBase { Direction = view.RightDirection };
                    framing.ForEach(x => measurement.References.Append(new Reference(x)));
                    if (measurement.References.Size > 1)
                    {
                        var bottom = framing.Cast<Element>().ToList().GetAllPointsInGeometry()
                            .OrderBy(x => x.DotProduct(view.UpDirection))
                            .First();
                        measurement.MeasureLine = Line.CreateUnbound(bottom, measurement.Direction);
                        doc.Create.NewDimension(view, measurement.MeasureLine, measurement.References);
                    }

                    taggingManager?.TagElements(view, members);
                }
                catch (Exception e)
                {
                    AssemblyErrorLoger.Log(ReportItemType.ViewDimensioningFailed, view, e.Message);
                }
            }
        }
    }
}
