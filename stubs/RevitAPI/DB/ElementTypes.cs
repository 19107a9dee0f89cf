// Stand-in for the Revit API (ElementType, FamilyPlacementType, Family, FamilySymbol, Opening, Part, PartUtils, DirectShape):
// the element kinds the framing code reads, kept in the document like any element.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }

        public virtual ElementType Duplicate(string name) =>
            throw new System.NotSupportedException("The stand-in duplicates family types only.");
    }

    public enum FamilyPlacementType
    {
        OneLevelBased,
        WorkPlaneBased,
        CurveBased,
        CurveDrivenStructural
    }

    public class Family : Element
    {
        public Family(Document document) : base(document) { }

        public FamilyPlacementType FamilyPlacementType { get; set; } = FamilyPlacementType.OneLevelBased;
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }

        public Family Family { get; set; }
        public string FamilyName => Family?.Name ?? "";

        /// <summary>
        /// Revit places instances of active types only.
        /// </summary>
        public bool IsActive { get; set; } = true;
        public void Activate() => IsActive = true;

        /// <summary>
        /// A new type of the family with the parameters of this one; Revit refuses a name the
        /// family's types already have.
        /// </summary>
        public override ElementType Duplicate(string name)
        {
            if (Document.Elements.OfType<FamilySymbol>().Any(s => s.Family == Family && s.Name == name))
            {
                throw new System.ArgumentException("The name is already in use by a type of the family.");
            }
            var copy = new FamilySymbol(Document) { Family = Family, Category = Category, Name = name };
            copy.CopyParametersFrom(this);
            return copy;
        }
    }

    /// <summary>
    /// An opening cut in a host (Revit's wall, shaft and face openings).
    /// </summary>
    public class Opening : Element
    {
        public Opening(Document document) : base(document) { }

        public Element Host { get; set; }
    }

    public class LinkElementId
    {
        public LinkElementId(ElementId hostElementId) { HostElementId = hostElementId; }
        public ElementId HostElementId { get; }
    }

    public class Part : Element
    {
        private readonly List<LinkElementId> _sources;

        /// <summary>
        /// Stand-in only: Revit makes parts by dividing elements or by merging parts; here a test
        /// names the elements (or parts) the part was made from.
        /// </summary>
        public Part(Document document, params ElementId[] sourceIds) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Parts);
            _sources = sourceIds.Select(id => new LinkElementId(id)).ToList();
        }

        public ICollection<LinkElementId> GetSourceElementIds() => _sources.ToList();
    }

    public static class PartUtils
    {
        /// <summary>
        /// A merged part is made from other parts.
        /// </summary>
        public static bool IsMergedPart(Part part) =>
            part.GetSourceElementIds().Any(id => part.Document.GetElement(id.HostElementId) is Part);
    }

    public class DirectShape : Element
    {
        private DirectShape(Document document, ElementId categoryId) : base(document)
        {
            Category = Category.GetCategory(document, (BuiltInCategory)categoryId.IntegerValue);
        }

        public static DirectShape CreateElement(Document document, ElementId categoryId) => new DirectShape(document, categoryId);

        /// <summary>
        /// The shape is the element's geometry.
        /// </summary>
        public void SetShape(IList<GeometryObject> shape) => SetGeometry(shape.ToArray());
    }
}
