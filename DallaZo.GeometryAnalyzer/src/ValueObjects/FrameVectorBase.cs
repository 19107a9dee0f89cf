using Autodesk.Revit.DB;

namespace DallaZo.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// The directions of a frame seen from its front: left to right, bottom to top, and its
    /// normal.
    /// </summary>
    public class FrameVectorBase
    {
        public XYZ LeftToRight { get; set; }
        public XYZ BottomToTop { get; set; }
        public XYZ Normal { get; set; }

        /// <summary>
        /// The frame of a transform: X left to right, Z bottom to top, Y the normal; reversed, the
        /// frame is seen from its back, so left to right and the normal turn round.
        /// </summary>
        public static FrameVectorBase FromTransform(Transform transform, bool reversed)
        {
            var sign = reversed ? -1 : 1;
            return new FrameVectorBase
            {
                LeftToRight = transform.BasisX * sign,
                BottomToTop = transform.BasisZ,
                Normal = transform.BasisY * sign
            };
        }
    }
}
