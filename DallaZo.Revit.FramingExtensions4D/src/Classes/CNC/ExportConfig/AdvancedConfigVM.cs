namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.ExportConfig
{
    /// <summary>
    /// The advanced CNC export settings that the CNC nailing, trimming and naming tabs edit.
    /// </summary>
    public class AdvancedConfigVM
    {
    }
}
