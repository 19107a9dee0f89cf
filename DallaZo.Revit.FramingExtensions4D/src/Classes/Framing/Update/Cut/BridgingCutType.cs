namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.Cut
{
    /// <summary>
    /// How the end of a bridging member (a nogging, a stud...) and the members it meets are cut.
    /// </summary>
    public enum BridgingCutType
    {
        None,
        BridgingElementCutsOtherElements,
        OtherElementsCutsBridgingElement
    }

    public static class BridgingCutTypeUtils
    {
        /// <summary>
        /// Swaps which member cuts which; None stays None.
        /// </summary>
        public static BridgingCutType FlipCutType(BridgingCutType cutType)
        {
            switch (cutType)
            {
                case BridgingCutType.BridgingElementCutsOtherElements:
                    return BridgingCutType.OtherElementsCutsBridgingElement;
                case BridgingCutType.OtherElementsCutsBridgingElement:
                    return BridgingCutType.BridgingElementCutsOtherElements;
                default:
                    return cutType;
            }
        }
    }

    /// <summary>
    /// The end, or ends, of a member.
    /// </summary>
    public enum EndPointType
    {
        Start,
        End,
        Both
    }
}
