namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.WorkShop
{
    /// <summary>
    /// Where along (X) or across (Y) the host a rule lays its details out from.
    /// </summary>
    public enum LayoutDirection
    {
        Start,
        End,
        Center,
        Top,
        Bottom
    }

    /// <summary>
    /// The face of the host a rule places its details on.
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// Not chosen yet; SmartDetailsConfiguration.SetDefaultLocationValue gives such rules the
        /// first own face.
        /// </summary>
        NotSet,
        FirstOwnFace,
        SecondOwnFace,
        BottomOwnFace
    }

    /// <summary>
    /// How many details a rule lays out along the host and how far apart.
    /// </summary>
    public enum LayoutRule
    {
        MaximalDistance,
        NumberOfElements,
        MaximalDistanceAndNumberOfElemets,
        FixedSpacingOfElements
    }

    /// <summary>
    /// Which faces of the neighbouring elements a rule looks for from the detail's face.
    /// </summary>
    public enum ConnectionDirection
    {
        Top,
        Bottom,
        TopTop,
        TopBottom,
        BottomTop,
        OppositeFace
    }
}
