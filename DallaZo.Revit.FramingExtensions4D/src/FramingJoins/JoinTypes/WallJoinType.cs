namespace DallaZo.Revit.FramingExtensions4D.FramingJoins.JoinTypes
{
    /// <summary>
    /// How the framing of two joined walls meets.
    /// </summary>
    public enum WallJoinType
    {
        F
    }
}
