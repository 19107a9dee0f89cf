namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses
{
    /// <summary>
    /// The framing made for a frame host.
    /// </summary>
    public class TotalFrame
    {
    }
}
