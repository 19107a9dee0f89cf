namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig.NamingRules.Interfaces
{
    /// <summary>
    /// The side of a frame's layout a marking is printed on.
    /// </summary>
    public enum LayoutMarkingSideEnum
    {
        Outer,
        Inner
    }
}
