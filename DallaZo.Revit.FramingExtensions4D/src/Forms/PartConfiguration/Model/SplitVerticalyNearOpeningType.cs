namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.Model
{
    /// <summary>
    /// Where a sheet is split vertically near an opening: not at all, on the opening's side, or on
    /// the nearest stud or king stud.
    /// </summary>
    public enum SplitVerticalyNearOpeningType
    {
        None,
        OnOpeningSide,
        OnNearestStud,
        OnNearestKing
    }
}
