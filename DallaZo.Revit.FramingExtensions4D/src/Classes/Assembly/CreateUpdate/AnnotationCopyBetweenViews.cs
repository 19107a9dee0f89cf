/*
 * Copies the generic annotations owned by one view into another view, and tags each copy with an
 * extensible-storage marker so later runs can tell copies apart from annotations placed by hand.
 * Process either refreshes the copies or only removes them. Both paths first delete the marked
 * annotations in the destination, so repeated runs replace the copies instead of stacking them.
 * The marker provider is the state that links copying to deleting, and every exception is
 * swallowed, so a failed copy or delete leaves the views as they were at that point without
 * reporting anything.
 */
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using System.Collections.Generic;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.CreateUpdate
{
    public class AnnotationCopyBetweenViews
    {
        /// <summary>
        /// Reads and writes the marker stored on copied elements, and is the only way
        /// DeleteCopiedAnnotations recognises its own copies.
        /// </summary>
        private readonly CopiedElementFromViewToViewProvider _copiedAnnotationsPersistence;

        public AnnotationCopyBetweenViews()
        {
            _copiedAnnotationsPersistence = new CopiedElementFromViewToViewProvider();
        }

        public void Process(View source, View destination, bool copyAnnotationViewsFromTemplate)
        {
            if (copyAnnotationViewsFromTemplate)
            {
                CopyAnnotations(source, destination);
            }
            else
            {
                DeleteCopiedAnnotations(destination);
            }
        }

        private void CopyAnnotations(View source, View destination)
        {
            try
            {
                // Marked copies from an earlier run are removed before copying, so each annotation
                // exists once in the destination.
                DeleteCopiedAnnotations(destination);

                if (source is not null && destination is not null)
                {
                    // The view-to-view overload copies view-specific elements, and the identity
                    // transform keeps them at the same position as in the source.
                    var ids = Autodesk.Revit.DB.ElementTransformUtils.CopyElements(
                        source,
                        GetAnnotationElementsFromView(source),
                        destination,
                        Autodesk.Revit.DB.Transform.Identity,
                        new Autodesk.Revit.DB.CopyPasteOptions()
                    );

                    var elements = destination.Document.GetElements(ids);

                    // Each new copy is marked with its own UniqueId, so a later run's HasInfo
                    // check finds it.
                    elements.ForEach(x =>
                    {
                        _copiedAnnotationsPersistence.SetValue(x,
                            new CopiedElementFromViewToViewInfo(x.UniqueId));
                    });
                }
            }
            catch
            {
            }
        }

        private void DeleteCopiedAnnotations(View view)
        {
            try
            {
                // Only annotations that carry the marker are selected, so annotations added to the
                // destination by hand survive.
                var toDelete = GetAnnotationElementsFromView(view)
                    .Where(
                        v => _copiedAnnotationsPersistence.HasInfo(GetElement(view.Document, v)))
                    .ToList();


                Element GetElement(Document document, ElementId id)
                {
                    return document.GetElement(id);
                }

                toDelete.DeleteElements(view.Document);
            }
            catch
            {
            }
        }


        /// <summary>
        /// The collector is limited to elements visible in the view and owned by it, and then to
        /// the generic annotation category, so model elements are never copied.
        /// </summary>
        public static ICollection<ElementId> GetAnnotationElementsFromView(View ownerView)
        {
            FilteredElementCollector fec = new FilteredElementCollector(ownerView.Document, ownerView.Id);

            return fec.OwnedByView(ownerView.Id)
                .OfCategory(BuiltInCategory.OST_GenericAnnotation)
                .ToElementIds();
        }
    }
}
