// Stand-in for the Revit API (ElementType, Family, FamilySymbol, DirectShape): the element kinds the
// tools read, kept in the document like any element.
namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }
    }

    public class Family : Element
    {
        public Family(Document document) : base(document) { }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }

        public Family Family { get; set; }
        public string FamilyName => Family?.Name ?? "";
    }

    public class DirectShape : Element
    {
        private DirectShape(Document document, ElementId categoryId) : base(document)
        {
            Category = Category.GetCategory(document, (BuiltInCategory)categoryId.IntegerValue);
        }

        public static DirectShape CreateElement(Document document, ElementId categoryId) => new DirectShape(document, categoryId);
    }
}
