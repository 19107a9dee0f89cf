namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    /// <summary>
    /// The tab with hover pictures of the part configuration, as the smart-details tabs use it.
    /// </summary>
    public class MouseMoveChangeImageTabBase : PartConfiguration.VM.Tabs.MouseMoveChangeImageTabBase
    {
    }
}
