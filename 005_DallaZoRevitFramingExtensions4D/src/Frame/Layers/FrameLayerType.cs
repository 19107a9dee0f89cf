namespace DallaZo.Revit.FramingExtensions4D.Frame.Layers
{
    /// <summary>
    /// A layer of a host's framing: the frame itself, or a layer fixed on it.
    /// </summary>
    public enum FrameLayerType
    {
        Frame,
        Log,
        Siding,
        VerticalSiding,
        Batten
    }
}
