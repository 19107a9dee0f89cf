using DallaZo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Settings.CustomConnections
{
    /// <summary>
    /// The custom connections of an opening's left and right king studs.
    /// </summary>
    public class CustomKingType
    {
        public CustomConnectionBase CustomKingTypeLeft { get; set; } = new CustomConnectionBase();
        public CustomConnectionBase CustomKingTypeRight { get; set; } = new CustomConnectionBase();
    }

    /// <summary>
    /// The custom connections of an opening's left and right trimmer studs.
    /// </summary>
    public class CustomTrimmerType
    {
        public CustomConnectionBase CustomTypeLeft { get; set; } = new CustomConnectionBase();
        public CustomConnectionBase CustomTypeRight { get; set; } = new CustomConnectionBase();
    }
}
