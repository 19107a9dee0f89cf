using DallaZo.CompoundStructureExtensions.Utilities;
using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Profile
{
    /// <summary>
    /// The layer of a wall that is framed: its core.
    /// </summary>
    public class HostObjectProfileInLayer
    {
        private readonly Wall _wall;

        public HostObjectProfileInLayer(Wall wall)
        {
            _wall = wall;
        }

        public double GetCurrentLayerWidth()
        {
            _wall.GetCoreLayerCurve(out double width);
            return width;
        }

        /// <summary>
        /// Gets the middle line of the same layer in another wall, and its width.
        /// </summary>
        public Curve GetCurrentLayerCurve(Wall wall, out double width)
        {
            return wall.GetCoreLayerCurve(out width);
        }
    }
}
