namespace DallaZo.Revit.Extentions.Common.Enums
{
    /// <summary>
    /// The side an element's view looks at it from.
    /// </summary>
    public enum ElementViewType
    {
        Front,
        Side
    }
}
