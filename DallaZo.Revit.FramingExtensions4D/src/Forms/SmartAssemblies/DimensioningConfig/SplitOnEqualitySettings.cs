namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// Whether a chain of equal dimensions is split into single dimensions.
    /// </summary>
    public class SplitOnEqualitySettings
    {
        public bool SplitDimensionsOnEquality { get; set; }
    }
}
