namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>
    /// The kinds of members the marking settings have a tab for.
    /// </summary>
    public enum MarkingUiCategory
    {
        Frame,
        Details,
        Plates,
        Studs,
        CltPanels,
        Modules
    }
}
