using Autodesk.Revit.DB;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Sizes of framing members.
    /// </summary>
    public static class FramingBeamUtils
    {
        /// <summary>
        /// Gets the member's section height, across its facing.
        /// </summary>
        public static double GetH(FamilyInstance beam)
        {
            double width = 0, height = 0;
            BeamUtils.GetWidthAndHeight(beam, ref width, ref height);
            return height;
        }
    }
}
