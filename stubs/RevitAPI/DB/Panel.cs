// Stand-in for the Revit API (Panel): a curtain panel, the instance a curtain wall's grid fills.
namespace Autodesk.Revit.DB
{
    public class Panel : FamilyInstance
    {
        public Panel(Document document) : base(document) { }
    }
}
