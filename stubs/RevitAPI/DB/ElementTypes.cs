// Stand-in for the Revit API (ElementType, DirectShape): the element kinds the tools read, kept in
// the document like any element.
namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }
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
