namespace DallaZo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Model
{
    /// <summary>
    /// The settings of a plate besides its block.
    /// </summary>
    public class PlateAdditionalSettings
    {
    }
}
