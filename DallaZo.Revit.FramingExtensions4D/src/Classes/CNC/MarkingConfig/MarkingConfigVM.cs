namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>
    /// The CNC marking settings that the marking tabs edit.
    /// </summary>
    public class MarkingConfigVM
    {
    }
}
