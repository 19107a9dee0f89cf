namespace DallaZo.Revit.FramingExtensions4D.Frame.Layers
{
    /// <summary>
    /// The layers of a frame host: its framing, and its siding.
    /// </summary>
    public enum FrameLayerType
    {
        Frame,
        Siding
    }
}
