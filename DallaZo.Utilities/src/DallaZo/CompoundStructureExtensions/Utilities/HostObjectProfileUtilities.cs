using Autodesk.Revit.DB;

namespace DallaZo.CompoundStructureExtensions.Utilities
{
    /// <summary>
    /// Where the layers of a host lie.
    /// </summary>
    public static class HostObjectProfileUtilities
    {
        /// <summary>
        /// Gets the wall's location curve moved to the middle of its core, and the core width. The
        /// location curve is taken as the wall's centre line; a wall type without layers is all
        /// core.
        /// </summary>
        public static Curve GetCoreLayerCurve(this Wall wall, out double coreWidth)
        {
            Curve curve = ((LocationCurve)wall.Location).Curve;
            CompoundStructure structure = wall.WallType.GetCompoundStructure();
            coreWidth = wall.Width;
            if (structure == null)
            {
                return curve;
            }
            // Layers run from the exterior face, which lies half the width out along Orientation.
            double exteriorToCore = 0;
            for (int i = 0; i < structure.GetFirstCoreLayerIndex(); i++)
            {
                exteriorToCore += structure.GetLayerWidth(i);
            }
            coreWidth = 0;
            for (int i = structure.GetFirstCoreLayerIndex(); i <= structure.GetLastCoreLayerIndex(); i++)
            {
                coreWidth += structure.GetLayerWidth(i);
            }
            double offset = structure.GetWidth() / 2 - exteriorToCore - coreWidth / 2;
            return curve.CreateTransformed(Transform.CreateTranslation(wall.Orientation * offset));
        }
    }
}
