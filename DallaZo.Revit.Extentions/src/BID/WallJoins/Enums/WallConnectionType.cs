namespace DallaZo.Revit.Extentions.BID.WallJoins.Enums
{
    /// <summary>
    /// How two walls meet.
    /// </summary>
    public enum WallConnectionType
    {
        /// <summary>
        /// Joined end to end: each wall lists the other at an end.
        /// </summary>
        EndToEnd,
        /// <summary>
        /// One wall's end is joined onto the other, which does not list it at its ends.
        /// </summary>
        Around,
        /// <summary>
        /// Not joined, but one wall's end touches the other.
        /// </summary>
        Disconnected
    }
}
