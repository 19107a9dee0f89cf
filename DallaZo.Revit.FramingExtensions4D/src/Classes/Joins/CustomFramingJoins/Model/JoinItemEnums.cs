namespace DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where a group goes along the current wall: after the previous group, against a side of the
    /// connecting layer (1 the near side, 2 the far side), inside or outside it, or centred.
    /// </summary>
    public enum JoinItemPossition
    {
        Standart,
        InternalSide1,
        InternalSide2,
        ExternalSide1,
        ExternalSide2,
        CenterSide1,
        CenterSide2,
        Center,
        ConnectedLayerOppositeSideCenter
    }

    public static class JoinItemPossitionExtensions
    {
        /// <summary>
        /// The centred positions, where every member of a group gets the spacing.
        /// </summary>
        public static bool IsCenter(this JoinItemPossition position)
        {
            return position == JoinItemPossition.Center || position == JoinItemPossition.CenterSide1 || position == JoinItemPossition.CenterSide2;
        }
    }

    /// <summary>
    /// What a group is aligned with, in place of its position: the start of the previous group, a
    /// face of the connecting wall's core (inside or outside it), or the next group.
    /// </summary>
    public enum JoinItemAllignType
    {
        None,
        JoinWithPrevious,
        JoinCoreInside,
        JoinWithCoreOutside,
        AttachToNext
    }

    /// <summary>
    /// Where a group goes across the layer: against its external or internal face (or outside
    /// it), on the connecting wall's side or the opposite one, or about the axis.
    /// </summary>
    public enum JoinItemRotatedPositionType
    {
        External,
        ExternalOutside,
        Internal,
        InternalOutside,
        Automatic,
        AutomaticDepthByJoining,
        OppositeSideOfConnectedWall,
        OutsideNearConnectedWall,
        Center,
        CenterExternal,
        CenterInternal
    }
}
