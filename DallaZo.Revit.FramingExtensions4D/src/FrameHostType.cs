namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// The host of a framing configuration, which picks the presets of its tree.
    /// </summary>
    public enum FrameHostType
    {
        WallFrame,
        FloorFrame
    }
}
