namespace DallaZo.Revit.FramingExtensions4D.Config
{
    /// <summary>
    /// The kind of a framing configuration: plain framing, or log, siding, vertical siding or
    /// batten layers.
    /// </summary>
    public enum ConfigurationType
    {
        NONE,
        Wood,
        WoodLog,
        Siding,
        VerticalSiding,
        Batting
    }
}
