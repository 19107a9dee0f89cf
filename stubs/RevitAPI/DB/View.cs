// Stand-in for the Revit API (Autodesk.Revit.DB.View): a view of the document.
namespace Autodesk.Revit.DB
{
    public partial class View : Element
    {
        public View(Document document) : base(document) { }
    }
}
