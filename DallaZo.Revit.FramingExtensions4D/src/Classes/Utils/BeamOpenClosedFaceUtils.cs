using Autodesk.Revit.DB;
using DallaZo.ElementUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    /// <summary>
    /// Where the faces of a framing member lie.
    /// </summary>
    public static class BeamOpenClosedFaceUtils
    {
        /// <summary>
        /// Gets how far the member's faces lie from its location line, toward its facing (start)
        /// and away from it (end): half its width each.
        /// </summary>
        public static void GetFaseSideOffset(FamilyInstance beam, out double faceOffsetStart, out double faceOffsetEnd)
        {
            double width = 0, height = 0;
            BeamUtils.GetWidthAndHeight(beam, ref width, ref height);
            faceOffsetStart = width / 2;
            faceOffsetEnd = width / 2;
        }
    }
}
