namespace DallaZo.SplitExtentions.Enums
{
    /// <summary>
    /// The direction in which a profile is split.
    /// </summary>
    public enum SplitDirection
    {
        Horizontal,
        Vertical
    }
}
