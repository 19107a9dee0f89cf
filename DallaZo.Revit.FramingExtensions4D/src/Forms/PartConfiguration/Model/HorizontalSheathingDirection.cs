namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// The direction in which horizontal sheets are placed along a wall.
    /// </summary>
    public enum HorizontalSheathingDirection
    {
        LeftToRight,
        RightToLeft
    }
}
