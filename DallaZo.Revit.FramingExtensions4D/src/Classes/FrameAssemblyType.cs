namespace DallaZo.Revit.FramingExtensions4D.Classes
{
    /// <summary>
    /// The kind of frame host an assembly is made of: a framed host object (a wall, a floor, a
    /// roof), or a part made from one.
    /// </summary>
    public enum FrameAssemblyType
    {
        Frame,
        FramedPart
    }
}
