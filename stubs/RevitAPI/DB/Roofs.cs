// Stand-in for the Revit API (RoofBase): a roof whose shape is the geometry it is given.
namespace Autodesk.Revit.DB
{
    public class RoofBase : HostObject
    {
        /// <summary>
        /// Stand-in only: Revit makes the roof's faces from its footprint and slopes; here a test
        /// gives the roof its solid (SetGeometry).
        /// </summary>
        public RoofBase(Document document) : base(document)
        {
            Category = Category.GetCategory(document, BuiltInCategory.OST_Roofs);
        }
    }
}
