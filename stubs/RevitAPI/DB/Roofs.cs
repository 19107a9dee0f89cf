// Stand-in for the Revit API (RoofBase, FootPrintRoof): a roof whose shape is the geometry it is
// given.
namespace Autodesk.Revit.DB
{
    public class RoofBase : HostObject
    {
        public RoofBase(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Roofs);
        }

        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
    }

    public class FootPrintRoof : RoofBase
    {
        /// <summary>
        /// Stand-in only: Revit makes the roof's faces from its footprint and slopes; here a test
        /// gives the roof its solid (SetGeometry).
        /// </summary>
        public FootPrintRoof(Document document) : base(document) { }
    }
}
