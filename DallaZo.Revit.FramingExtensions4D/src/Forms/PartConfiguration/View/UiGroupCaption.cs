namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.View
{
    /// <summary>
    /// The caption and hover pictures of a settings group, as the part configuration settings use
    /// them; the same as the smart-details one.
    /// </summary>
    public class UiGroupCaption : SmartDetails.View.UiGroupCaption
    {
    }
}
