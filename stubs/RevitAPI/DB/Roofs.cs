// Stand-in for the Revit API (FootPrintRoof): a roof whose shape is the geometry it is given.
namespace Autodesk.Revit.DB
{
    public class FootPrintRoof : RoofBase
    {
        /// <summary>
        /// Stand-in only: Revit makes the roof's faces from its footprint and slopes; here a test
        /// gives the roof its solid (SetGeometry).
        /// </summary>
        public FootPrintRoof(Document document) : base(document) { }
    }
}
