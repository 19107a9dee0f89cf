using Autodesk.Revit.DB;

namespace DallaZo.WorkshopDrawings.Model
{
    /// <summary>
    /// The two planes that bound something between them, such as the two faces of a wall core.
    /// </summary>
    public class TwoBoundingPlanes
    {
        public Plane Plane1 { get; set; }
        public Plane Plane2 { get; set; }
    }
}
