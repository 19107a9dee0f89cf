// Stand-in for the Revit API (the view members of Element and FilteredElementCollector,
// ElementMulticategoryFilter, ViewSection, ElementTransformUtils, CopyPasteOptions, CategoryType):
// an element may be owned by a view, a view hides elements, and copying elements between views
// makes new ones of the same kind, owned by the destination view.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private string _uniqueId;

        public string UniqueId => _uniqueId ?? (_uniqueId = Guid.NewGuid() + "-" + Id.IntegerValue.ToString("x8"));

        /// <summary>
        /// The view owning a view-specific element (an annotation, a dimension), else invalid.
        /// Stand-in: a test sets it, as Revit does when the element is placed in a view.
        /// </summary>
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;

        public bool IsHidden(View view) => view.HiddenIds.Contains(Id);
    }

    public enum CategoryType
    {
        Model,
        Annotation
    }

    public partial class Category
    {
        private static readonly BuiltInCategory[] AnnotationCategories =
        {
            BuiltInCategory.OST_GenericAnnotation, BuiltInCategory.OST_Dimensions
        };

        public CategoryType CategoryType =>
            AnnotationCategories.Contains(BuiltInCategory) ? CategoryType.Annotation : CategoryType.Model;
    }

    public partial class View
    {
        internal HashSet<ElementId> HiddenIds { get; } = new HashSet<ElementId>();

        /// <summary>
        /// Stand-in: the directions a test gives the view; by default a section looking north.
        /// </summary>
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisZ;
        public XYZ ViewDirection { get; set; } = -XYZ.BasisY;

        /// <summary>
        /// The assembly whose view this is, else invalid (a test sets it, as Revit's assembly view
        /// creation does).
        /// </summary>
        public ElementId AssociatedAssemblyInstanceId { get; set; } = ElementId.InvalidElementId;

        public void HideElements(ICollection<ElementId> elementIds) => HiddenIds.UnionWith(elementIds);
    }

    public class ViewSection : View
    {
        public ViewSection(Document document) : base(document) { }
    }

    public partial class FilteredElementCollector
    {
        /// <summary>
        /// The elements visible in the view: those it owns and those of no view, less the ones it
        /// hides.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            var view = (View)document.GetElement(viewId);
            _elements = document.Elements.Where(e => e != view && (e.OwnerViewId == viewId || e.OwnerViewId == ElementId.InvalidElementId) && !e.IsHidden(view));
        }

        public FilteredElementCollector OwnedByView(ElementId viewId)
        {
            _elements = _elements.Where(e => e.OwnerViewId == viewId);
            return this;
        }

        /// <summary>
        /// As in Revit, an empty set of ids to exclude is refused.
        /// </summary>
        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            if (idsToExclude.Count == 0)
            {
                throw new ArgumentException("The set of ids to exclude is empty.");
            }
            var ids = new HashSet<ElementId>(idsToExclude);
            _elements = _elements.Where(e => !ids.Contains(e.Id));
            return this;
        }

        public ICollection<ElementId> ToElementIds() => _elements.Select(e => e.Id).ToList();
    }

    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<int> _categories;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories)
        {
            _categories = new HashSet<int>(categories.Select(c => (int)c));
        }

        public override bool PassesFilter(Element element) =>
            element.Category != null && _categories.Contains(element.Category.Id.IntegerValue);
    }

    public class CopyPasteOptions
    {
    }

    public static class ElementTransformUtils
    {
        /// <summary>
        /// Turns the element's location, and a family instance's orientations, about the axis (the
        /// angle in radians, anticlockwise looking against the axis' direction).
        /// </summary>
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            Element element = document.GetElement(elementId);
            XYZ Turn(XYZ v) => v * Math.Cos(angle) + axis.Direction.CrossProduct(v) * Math.Sin(angle) + axis.Direction * (axis.Direction.DotProduct(v) * (1 - Math.Cos(angle)));
            XYZ TurnPoint(XYZ p) => axis.Origin + Turn(p - axis.Origin);
            if (element.Location is LocationPoint point)
            {
                point.Point = TurnPoint(point.Point);
            }
            else if (element.Location is LocationCurve curve && curve.Curve.IsBound)
            {
                curve.Curve = Line.CreateBound(TurnPoint(curve.Curve.GetEndPoint(0)), TurnPoint(curve.Curve.GetEndPoint(1)));
            }
            if (element is FamilyInstance instance)
            {
                instance.FacingOrientation = Turn(instance.FacingOrientation);
                instance.HandOrientation = Turn(instance.HandOrientation);
            }
        }

        /// <summary>
        /// Each copy is a new element of the same kind, category, name and location (moved by the
        /// transform), owned by the destination view.
        /// </summary>
        public static ICollection<ElementId> CopyElements(View sourceView, ICollection<ElementId> elementsToCopy,
            View destinationView, Transform additionalTransform, CopyPasteOptions options)
        {
            var copies = new List<ElementId>();
            foreach (Element source in elementsToCopy.Select(sourceView.Document.GetElement))
            {
                var copy = (Element)Activator.CreateInstance(source.GetType(), destinationView.Document);
                copy.Category = source.Category;
                copy.Name = source.Name;
                copy.Location = source.Location is LocationPoint point ? new LocationPoint(additionalTransform.OfPoint(point.Point))
                    : source.Location is LocationCurve curve ? new LocationCurve(curve.Curve.CreateTransformed(additionalTransform))
                    : null;
                copy.OwnerViewId = destinationView.Id;
                copies.Add(copy.Id);
            }
            return copies;
        }
    }
}
