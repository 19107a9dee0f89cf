// Stand-in for the Revit API (Autodesk.Revit.DB.Mechanical.Space): an MEP space element.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : Element
    {
        public Space(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_MEPSpaces);
        }
    }
}
