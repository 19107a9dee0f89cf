// Stand-in for the Revit API (Panel): a curtain panel, a family instance hosted by its curtain wall.
namespace Autodesk.Revit.DB
{
    public class Panel : FamilyInstance
    {
        public Panel(Document document) : base(document) { }
    }
}
