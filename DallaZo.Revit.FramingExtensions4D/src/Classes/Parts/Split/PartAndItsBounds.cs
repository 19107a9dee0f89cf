/*
 * Holds a Revit Part together with its TwoBoundingPlanes bounds in a mutable pair.
 */
using Autodesk.Revit.DB;
using DallaZo.WorkshopDrawings.Model;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Parts.Split
{
    public class PartAndItsBounds
    {
        public Part Part { get; set; }
        public TwoBoundingPlanes Bounds { get; set; }
        /// <summary>
        /// Assigns both arguments unchanged, with no null checks.
        /// </summary>
        public PartAndItsBounds(Part part, TwoBoundingPlanes bounds)
        {
            Part = part;
            Bounds = bounds;
        }
    }
}
