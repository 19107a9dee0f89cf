using Autodesk.Revit.DB;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where a member goes across the layer: the translation from the x axis to its centre, the
    /// span it takes (for members stacked across the layer) and whether it lies on the external
    /// side.
    /// </summary>
    public class RotatedYCustomJoinItemTranslations
    {
        /// <summary>
        /// The external positions lie on the external side until SetIsExternalInternal says
        /// otherwise.
        /// </summary>
        public RotatedYCustomJoinItemTranslations(JoinItemRotatedPositionType rotatedPosition)
        {
            IsExternalInternal = rotatedPosition == JoinItemRotatedPositionType.External
                || rotatedPosition == JoinItemRotatedPositionType.ExternalOutside
                || rotatedPosition == JoinItemRotatedPositionType.CenterExternal;
        }

        public XYZ TranslationToCenter { get; set; } = XYZ.Zero;

        /// <summary>
        /// The member's first and last point across the layer, in the direction members stack;
        /// null until SetStartEndFromCenter.
        /// </summary>
        public XYZ Start { get; private set; }
        public XYZ End { get; private set; }

        public bool IsExternalInternal { get; private set; }

        public void SetStartEndFromCenter(double dimension, XYZ stackDirection)
        {
            Start = TranslationToCenter - stackDirection * dimension / 2;
            End = TranslationToCenter + stackDirection * dimension / 2;
        }

        /// <summary>
        /// The member lies on the external side when its side points the way of the y axis.
        /// </summary>
        public void SetIsExternalInternal(XYZ yAxis, XYZ side)
        {
            IsExternalInternal = side.DotProduct(yAxis) > 0;
        }

        public void Move(XYZ translation)
        {
            TranslationToCenter += translation;
            Start += translation;
            End += translation;
        }
    }
}
