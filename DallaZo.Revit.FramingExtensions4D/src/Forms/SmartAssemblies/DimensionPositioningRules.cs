namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies
{
    /// <summary>
    /// Where the dimensions of openings and cuts are placed: along the total length, or by no rule.
    /// </summary>
    public enum DimensionPositioningRules
    {
        TotalLength,
        NoRule
    }
}
