namespace DallaZo.Revit.FramingExtensions4D
{
    /// <summary>
    /// The hosts a framing tool frames.
    /// </summary>
    public enum FrameHostTypes
    {
        Wall = 0,
        Floor,
        Roof
    }
}
