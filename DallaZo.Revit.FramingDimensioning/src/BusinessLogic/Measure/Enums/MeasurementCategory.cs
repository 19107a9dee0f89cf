namespace DallaZo.Revit.FramingDimensioning.BusinessLogic.Measure.Enums
{
    /// <summary>
    /// What a measurement runs along: ordinary elements, or sloped structural framing such as
    /// pitched rafters.
    /// </summary>
    public enum MeasurementCategory
    {
        Normal,
        Sloped
    }
}
